/*
 * Stores the best star count per level in a serializable list and keeps per-chapter totals beside
 * it. The stored list always reserves TutorialLevelCountInList slots for the tutorial, so when
 * GameRecord.TutorialLevelCount differs, later levels are shifted to sit after those slots.
 * Chapter totals are not serialized: CalcChapterAndTotalStar rebuilds them from the level list,
 * and UpdateStarInfo keeps them current after that.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StarInfos
{
    public const int TutorialLevelCountInList = 10;
    public List<int> starNumPerLevel; // 从1关开始
    public int maxUnlockedChapter; // 从1关开始

    [System.NonSerialized]
    public List<int> starNumPerChapter; // 从第1章开始

    public StarInfos()
    {
        starNumPerLevel = new List<int>();
        starNumPerChapter = new List<int>();
    }

    public void UpdateStarInfo(int level, int star)
    {
        int index = level;
        // Example: with 5 tutorial levels, level 8 is stored at index 8 - 5 + 10 = 13, which is
        // list slot 12.
        if(GameRecord.TutorialLevelCount != TutorialLevelCountInList && level>GameRecord.TutorialLevelCount){
            index=level-GameRecord.TutorialLevelCount+TutorialLevelCountInList;
        }
        // Stars only go up: an equal or lower result for an already stored level changes nothing
        // and fires no event.
        if (starNumPerLevel.Count >= index && starNumPerLevel[index - 1] >= star)
        {
            return;
        }

        while (starNumPerLevel.Count < index)
        {
            starNumPerLevel.Add(0);
        }
        int added = star - starNumPerLevel[index - 1];
        starNumPerLevel[index - 1] = star;

        // The chapter lookup uses the real level, not the shifted index.
        var chapter = GameRecord.GetChapterByLevel(level);
        while (starNumPerChapter.Count < chapter.id)
        {
            starNumPerChapter.Add(0);
        }
        starNumPerChapter[chapter.id - 1] += added;

        Reg.OnStarCountChanged.Invoke();
    }

    public int GetLevelStar(int level)
    {
        if(GameRecord.TutorialLevelCount != TutorialLevelCountInList && level>GameRecord.TutorialLevelCount){
            level=level-GameRecord.TutorialLevelCount+TutorialLevelCountInList;
        }
        return level <= starNumPerLevel.Count ? starNumPerLevel[level - 1] : 0;
    }

    public int GetChapterStar(int chapter)
    {
        return chapter <= starNumPerChapter.Count ? starNumPerChapter[chapter - 1] : 0;
    }

    public void CalcChapterAndTotalStar()
    {
        if (starNumPerChapter == null)
            starNumPerChapter = new List<int>();
        else
            starNumPerChapter.Clear();

        int needAddLevel = TutorialLevelCountInList - GameRecord.TutorialLevelCount;
        // Chapter 1 starts with 3 stars for every tutorial level, whatever the tutorial slots
        // hold; the loop starts after those slots.
        starNumPerChapter.Add(3*GameRecord.TutorialLevelCount);
        for (int l = TutorialLevelCountInList+1; l <= starNumPerLevel.Count; l++){
            int star = starNumPerLevel[l - 1];
            // Maps a stored slot back to its real level; with 5 tutorial levels, slot 11 is level
            // 11 - 5 = 6.
            int realLevel = l-needAddLevel;

            int chapterId = GameRecord.GetChapterByLevel(realLevel).id;
            while (starNumPerChapter.Count < chapterId)
            {
                starNumPerChapter.Add(0);
            }
            starNumPerChapter[chapterId - 1] += star;
        }
    }
}
