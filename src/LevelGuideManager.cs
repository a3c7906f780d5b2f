/*
 * Lazily created singleton that loads a level's guide prefab from Resources, but only for levels
 * above GameRecord.MaxPassedLevel.
 */
using UnityEngine;

public class LevelGuideManager
{
    static LevelGuideManager instance = null;

    public static LevelGuideManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LevelGuideManager();
            }

            return instance;
        }
    }

    public GameObject GetLevelPrefab(int level)
    {
        if (level <= GameRecord.MaxPassedLevel)
        {
            // Passed levels get no guide, so callers must handle a null prefab.
            return null;
        }            

        // The prefab path uses the real level id rather than the level argument, e.g. Guide_
        // followed by that id.
        int realLevel = GameRecord.GetRealLevelId(level);

        return Resources.Load<GameObject>("Prefabs/Guides/Guide_" + realLevel);        
    }
}
