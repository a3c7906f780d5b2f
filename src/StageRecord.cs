/*
 * Tracks in-memory upgrade levels for the hifi, mic and stickman stage parts, each starting at 1
 * and capped at 2. The levels live in static fields, and the private constructor resets them to 1
 * when Instance first creates the object.
 */
using UnityEngine;

public class StageRecord
{
    private static StageRecord instance;
    private static int MAX_LEVEL_HIFI = 2;//升级最大等级
    private static int MAX_LEVEL_MIC = 2;
    private static int MAX_LEVEL_STICKMAN = 2;
    private static int hifiLevel = 1;//当前等级
    private static int micLevel = 1;
    private static int stickmanLevel = 1;
    private StageRecord()
    {
        hifiLevel = 1;
        micLevel = 1;
        stickmanLevel = 1;
    }
    public static StageRecord Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StageRecord();
            }
            return instance;
        }
    }
    public int GetHiFiLevel
    {
        get { return hifiLevel; }
    }
    /// <summary>
    /// At the cap it returns false and leaves the level unchanged: from 1, the first call gives 2
    /// and true, and the next call gives false.
    /// </summary>
    public bool AddHiFiLevel()
    {
        if (hifiLevel < MAX_LEVEL_HIFI)
        {
            hifiLevel++;
            return true;
        }
        return false;
    }

    public int GetMicLevel
    {
        get { return micLevel; }
    }
    public bool AddMicLevel()
    {
        if (micLevel < MAX_LEVEL_MIC)
        {
            micLevel++;
            return true;
        }
        return false;
    }

    public int GetStickmanLevel
    {
        get { return stickmanLevel; }
    }
    public bool AddStickmanLevel()
    {
        if (stickmanLevel < MAX_LEVEL_STICKMAN)
        {
            stickmanLevel++;
            return true;
        }
        return false;
    }
}
