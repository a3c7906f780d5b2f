/*
 * Holds the challenge configs from the "challenges" text asset and the position of the run in
 * progress. StartChallenge must come first, because it sets the challenge id that currentLevelId,
 * GetCurrentChapterId and the revive counts look up; before that, the lookup finds no config.
 * Levels use a 1-based order across the whole challenge and are grouped into chapters of
 * levelCountPerChapter. The saved chapter is kept per challenge in PlayerPrefs, while revives are
 * counted in memory for one chapter at a time.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class ChallengeInfos
{
    private static ChallengeInfos instance;

    public List<ChallengeConfig> Challenges { get; private set; }
    public int currentLevelOrder;
    private int currentChallengeId;
    private int continueChapterId;
    private int continueCount;

    private ChallengeInfos()
    {
        Challenges = new List<ChallengeConfig>();
        // The asset is parsed once, on the first use of Instance.
        foreach (JSONNode node in JSON.Parse(Resources.Load<TextAsset>("challenges").text).AsArray)
        {
            Challenges.Add(new ChallengeConfig(node));
        }
        // Sorted by order, so the list follows display order rather than file order.
        Challenges.Sort((a, b) => a.order.CompareTo(b.order));
    }

    public static ChallengeInfos Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChallengeInfos();
            }
            return instance;
        }
    }

    public int currentLevelId
    {
        get { return GetCurrentChallengeConfig().GetLevelId(currentLevelOrder); }
    }

    public ChallengeConfig GetChallengeConfig(int challengeId)
    {
        // Returns null when no config has that id.
        return Challenges.Find(c => c.id == challengeId);
    }

    public ChallengeConfig GetCurrentChallengeConfig()
    {
        return GetChallengeConfig(currentChallengeId);
    }

    //玩到第几关卡组(chapter),从1开始
    public int GetPlayingChapter(int challengeId)
    {
        return PlayerPrefs.GetInt("challenge_chapter_" + challengeId, 1);
    }

    public bool IsEverChallengeFinished(int challengeId)
    {
        return PlayerPrefs.GetInt("challenge_finished_" + challengeId, 0) == 1;
    }

    public int GetCurrentChapterId()
    {
        // For example, with 5 levels per chapter, level order 7 gives (7 - 1) / 5 + 1 = 2.
        return (currentLevelOrder - 1) / GetCurrentChallengeConfig().levelCountPerChapter + 1;
    }

    public void StartChallenge(int challengeId)
    {
        currentChallengeId = challengeId;
        PlayerPrefs.SetInt("last_challenge_id", challengeId);
        Restart();
    }

    //从当前chapter的第一关重新开始
    public void Restart()
    {
        // Resumes at the first level of the saved chapter; with chapter 2 and 5 levels per
        // chapter, (2 - 1) * 5 + 1 = 6. Revives used so far are cleared.
        currentLevelOrder = (GetPlayingChapter(currentChallengeId) - 1) * GetCurrentChallengeConfig().levelCountPerChapter + 1;
        continueCount = 0;
    }

    //每个chapter最多复活maxReviveCountPerChapter次
    public int GetLeftContinueCount()
    {
        // Used revives count only while still in the chapter they were recorded in; a new chapter
        // starts from the full allowance.
        int used = continueChapterId == GetCurrentChapterId() ? continueCount : 0;
        // Clamped, so a lowered maximum never gives a negative count.
        return Mathf.Max(0, GetCurrentChallengeConfig().maxReviveCountPerChapter - used);
    }

    public void RecordContinueCount()
    {
        // Moving to another chapter restarts the count before this revive is added.
        if (continueChapterId != GetCurrentChapterId())
        {
            continueChapterId = GetCurrentChapterId();
            continueCount = 0;
        }
        continueCount++;
    }

    public static Sprite GetChallengeSprite(string name)
    {
        return LoadSprite(name, "icon");
    }

    public static Sprite GetChallengeItemBgSprite(string name)
    {
        return LoadSprite(name, "item_bg");
    }

    public static Sprite GetChallengeItemLineSprite(string name)
    {
        return LoadSprite(name, "line");
    }

    public static Sprite GetChallengeItemPlayBgSprite(string name)
    {
        return LoadSprite(name, "play_bg");
    }

    private static Sprite LoadSprite(string name, string kind)
    {
        // The path is the kind, an underscore and the name under Images/Challenge; Resources.Load
        // returns null when no such sprite exists.
        return Resources.Load<Sprite>("Images/Challenge/" + kind + "_" + name);
    }
}
