/*
 * Keeps a single in-memory record of how the player is doing on the current level and challenge
 * chapter, which other code reads to decide when to offer hints and ads. Every level-based Record
 * method first compares its level with currentLevel and, on a mismatch, zeroes all per-level
 * counters and recomputes the hint interval before counting. Getters return a default when asked
 * about any other level. The three ad retry counters are cleared per ad id, or all together when
 * the ad is reported not loaded. The level start time is kept in PlayerPrefs instead, so it
 * survives restarts.
 */
using System;
using UnityEngine;
using Utils;

/// <summary>
/// 统计用户行为
/// </summary>
public class UserBehaviour
{
	/// <summary>
	/// Filled lazily by Instance; nothing else assigns it.
	/// </summary>
	private static UserBehaviour instance = null;
    private int currentLevel;
    private int currentConsumedInk;
    private int retryCount;
    private int failCount;
    private int useHintCount;
    private int passCount;
    private int retryCountForShowHint;
    private int passTotalInk;
    private int curLevelRetryIntervalForShowHint;
    private int freeUseHintCount;
    /// <summary>
    /// 浮点提示是否弹出
    /// </summary>
    private bool isFloatHintShow;
    /// <summary>
    /// 免费提示转盘是否弹出
    /// </summary>
    private bool isSpinButtonShow;
    /// <summary>
    /// 当关免费提示是否可用
    /// </summary>
    private bool isFreeHintEnable;
    /// <summary>
    /// 跳关是否可用
    /// </summary>
    private bool isSkipLevelEnable;
    /// <summary>
    /// 广告是否Load完成
    /// </summary>
    private bool isAdLoaded;
    private int retryCountForInterstialAd;
    private int retryCountForHintAd;
    private int retryCountForDoubleAd;
    private int curChallengeId;
    private int curChapterId;
    private int challengeFailCount;

    /// <summary>
    /// Created on first access, so every caller shares one set of counters for the life of the
    /// process.
    /// </summary>
    public static UserBehaviour Instance
    {
    	get
    	{
	    	if(UserBehaviour.instance == null )
            {
                UserBehaviour.instance = new UserBehaviour();
            }
            return UserBehaviour.instance;
        }
    }

    #region 广告相关
    public void RecordFloatHintShow(bool isFloatHintShow)
    {
        this.isFloatHintShow = isFloatHintShow;

        // Hiding the float hint restarts its retry count from zero, so the player must retry again
        // before the hint qualifies.
        if (!this.isFloatHintShow)
        {
            //免费提示重置
            retryCountForShowHint = 0;
        }
    }

    public bool IsFloatHintShow()
    {
        return this.isFloatHintShow;
    }

    public void SetFreeHintEnable(bool isFreeHintEnable)
    {
        this.isFreeHintEnable = isFreeHintEnable;
    }

    public bool IsFreeHintEnable()
    {
        return this.isFreeHintEnable;
    }

    public void SetSkipLevelEnable(bool isEnbale)
    {
        this.isSkipLevelEnable = isEnbale;
    }

    public bool IsSkipLevelEnable()
    {
        return isSkipLevelEnable;
    }

    public void RecordAdLoaded(bool isAdLoaded)
    {
        this.isAdLoaded = isAdLoaded;
        // When the ad is unavailable, all three ad retry counters restart together.
        if (!this.isAdLoaded)
        {
            //广告失效后重置
            retryCountForInterstialAd = 0;
            retryCountForHintAd = 0;
            retryCountForDoubleAd = 0;
        }
    }

    public bool IsAdLoaded()
    {
        return this.isAdLoaded;
    }

    public void RecordSpinButtonShow(bool isSpinButtonShow)
    {
        this.isSpinButtonShow = isSpinButtonShow;
    }

    public bool IsSpinButtonShow()
    {
        return this.isSpinButtonShow;
    }

    public int  GetRandomRetryIntervalForShowHint(int level)
    {
        // Computes only while the field is 0; since GetShowHintInterval returns -1 or 4, the
        // cached value then stays until a Record method for another level recomputes it.
        if(curLevelRetryIntervalForShowHint == 0)
        {
            curLevelRetryIntervalForShowHint = GetShowHintInterval(GameRecord.GetDisplayLevel(level));
        }
        return curLevelRetryIntervalForShowHint;
    }

    private int GetShowHintInterval(int level)
    {
        // The level argument does not change the result; only the challenge flag matters, giving
        // -1 in challenge mode and 4 otherwise.
        if(SceneNavigator.mIsChallenge)
        {
            //挑战模式本身就是困难关卡，不应该有这类提示
		    return -1;
	    }

        return 4;
    }

    private int GetRandomCount(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    #endregion

    #region 关卡数据

    /// <summary>
    /// 记录未完成的游戏信息
    /// </summary>
    public void RecordUnfinishedLevel(int level, int ink)
    {
        // Moving to a different level discards every per-level counter. For example, counters from
        // level 4 followed by a call for level 5 with ink 30 leave currentConsumedInk 30 and
        // retryCount 1. Note that currentLevel starts at 0, so a first call for level 0 does not
        // reset.
        if (level != currentLevel)
        {
            currentConsumedInk = 0;
            retryCountForShowHint = 0;
            retryCountForInterstialAd = 0;
            retryCountForHintAd = 0;
            retryCountForDoubleAd = 0;
            retryCount = 0;
            failCount = 0;
            useHintCount = 0;
            passCount = 0;
            passTotalInk = 0;
            curLevelRetryIntervalForShowHint = GetShowHintInterval(GameRecord.GetDisplayLevel(level));
        }
        currentLevel = level;
        currentConsumedInk += ink;
        // An unfinished attempt counts as a retry, and also advances the hint and ad thresholds.
        retryCount+=1;
        retryCountForShowHint++;
        retryCountForInterstialAd++;
        retryCountForHintAd++;
        retryCountForDoubleAd++;
    }

    /// <summary>
    /// 记录失败
    /// 暂时需要统计的：当前消耗墨水，失败次数，重试次数
    /// </summary>
    public void RecordFailLevel(int level, int ink)
    {
        // Same reset as the other Record methods, so the counts below always refer to
        // currentLevel.
        if (level != currentLevel)
        {
            currentConsumedInk = 0;
            retryCount = 0;
            retryCountForShowHint = 0;
            retryCountForInterstialAd = 0;
            retryCountForHintAd = 0;
            retryCountForDoubleAd = 0;
            failCount = 0;
            useHintCount = 0;
            passCount = 0;
            passTotalInk = 0;
            curLevelRetryIntervalForShowHint = GetShowHintInterval(GameRecord.GetDisplayLevel(level));
        }
        currentLevel = level;
        // A failure increments failCount as well as every retry counter.
        failCount+=1;
        retryCount+=1;
        retryCountForShowHint++;
        retryCountForInterstialAd++;
        retryCountForHintAd++;
        retryCountForDoubleAd++;
        currentConsumedInk += ink;
    }

    /// <summary>
    /// 记录成功
    /// 暂时需要统计的： 当前消耗墨水，重试次数，通关此模式的平均消耗墨水
    /// </summary>
    public void RecordWinLevel(int level, int ink)
    {
        if (level != currentLevel)
        {
            currentConsumedInk = 0;
            retryCount = 0;
            retryCountForShowHint = 0;
            retryCountForInterstialAd = 0;
            retryCountForHintAd = 0;
            retryCountForDoubleAd = 0;
            failCount = 0;
            useHintCount = 0;
            passCount = 0;
            passTotalInk = 0;
            curLevelRetryIntervalForShowHint = GetShowHintInterval(GameRecord.GetDisplayLevel(level));
        }
        currentLevel = level;
        // A win adds to retryCount, ink, passCount and passTotalInk. It leaves the hint and ad
        // retry counters alone, so a pass does not push those thresholds.
        retryCount+=1;
        currentConsumedInk += ink;

        // passTotalInk divided by passCount gives the average ink per pass on this level.
        passCount++;
        passTotalInk += ink;
    }

    /// <summary>
    /// 记录 使用提示
    /// </summary>
    public void RecordUseHint(int level)
    {
        // Using a hint only increments useHintCount after the reset check; retries and ink are
        // unchanged.
        if (level != currentLevel) {
            currentConsumedInk = 0;
            retryCount = 0;
            retryCountForShowHint = 0;
            retryCountForInterstialAd = 0;
            retryCountForHintAd = 0;
            retryCountForDoubleAd = 0;
            failCount = 0;
            useHintCount = 0;
            passCount = 0;
            passTotalInk = 0;
            curLevelRetryIntervalForShowHint = GetShowHintInterval(GameRecord.GetDisplayLevel(level));
        }
        currentLevel = level;
        useHintCount++;
    }


    /// <summary>
    /// 获取消耗墨水
    /// </summary>
    public int GetTotalConsumedInk(int level)
    {
        // Any level other than the tracked one reports 0 ink.
        if(currentLevel != level)
        {
            return 0;
        }
        return currentConsumedInk;
    }

    /// <summary>
    /// 获取重试次数
    /// </summary>
    public int GetRetryCount(int level)
    {
        // An untracked level reports 1, so it reads as the first attempt rather than zero
        // attempts.
        if(currentLevel != level)
        {
            return 1;
        }
        return retryCount;
    }

    public int GetRetryCountForShowHint(int level)
    {
        if(currentLevel != level)
        {
            return 0;
        }
        return retryCountForShowHint;
    }

    public int GetRetryCountForLoadAd(int level,int id)
    {
        if(currentLevel != level)
        {
            return 0;
        }
        // An id of 1 maps to the hint ad, 2 to the interstitial ad, and 3 to the double ad. Any
        // other id yields 0.
        if(id == 1)
        {
            return retryCountForHintAd;
        }
        else if(id == 2)
        {
            return retryCountForInterstialAd;
        }
        else if(id == 3)
        {
            return retryCountForDoubleAd;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Uses the same id mapping as GetRetryCountForLoadAd but without a level check. Ids outside 1
    /// to 3 change nothing.
    /// </summary>
    public void ClearRetryCountForLoadAd(int id)
    {
        if(id == 1)
        {
            retryCountForHintAd = 0;
        }
        else if(id == 2)
        {
            retryCountForInterstialAd = 0;
        }
        else if(id == 3)
        {
            retryCountForDoubleAd = 0;
        }
    }

    /// <summary>
    /// 获取使用提示次数
    /// </summary>
    public int GetUseHintCount(int level)
    {
        if(currentLevel != level)
        {
            return 0;
        }
        return this.useHintCount;
    }

    /// <summary>
    /// 获取失败次数
    /// </summary>
    public int GetFailCount(int level)
    {
        if(currentLevel != level)
        {
            return 0;
        }
        return failCount;
    }

    public int GetPassCount(int level)
    {
        if(currentLevel != level)
        {
            return 0;
        }
        return passCount;
    }

    public int GetPassTotalInk(int level)
    {
        if(currentLevel != level)
        {
            return 0;
        }
        return passTotalInk;
    }

    #endregion 关卡数据


    /// <summary>
    /// 记录挑战失败次数
    /// </summary>
    public void RecoredChallengeFailInCurrentChapter(int challengeId ,int chapterId)
    {
        // A change in either id starts a fresh count. For example, two failures in challenge 2,
        // chapter 1, then one in chapter 2, leave the count at 1.
        if(curChallengeId != challengeId || curChapterId != chapterId)
        {
            curChallengeId = challengeId;
            curChapterId = chapterId;
            challengeFailCount = 0;
        }

        challengeFailCount++;
    }

    public int GetChallengeFailCountInCurrentChapter(int challengeId ,int chapterId)
    {
        // The count is only reported for the exact pair being tracked.
        if(curChallengeId != challengeId || curChapterId != chapterId)
        {
            return 0;
        }
        return challengeFailCount;
    }

    public void RecordLevelStarTime()
    {
        int currentUnixTime = TimeUtil.GetCurentUnixTimeStamp();
        // Stored in PlayerPrefs and saved immediately, so the start time is kept even if the app
        // closes mid-level.
        PlayerPrefs.SetInt("level_start_time",currentUnixTime);
        PlayerPrefs.Save();
    }

    public bool IsOutFloatHintEndTime()
    {

        // When no start time was ever saved, the default 0 makes the difference the whole
        // timestamp, so the result is true.
        int lastStartTime = PlayerPrefs.GetInt("level_start_time",0);
        // The check is strictly greater than 30 in the timestamp's units, measured from the last
        // RecordLevelStarTime.
        return TimeUtil.GetCurentUnixTimeStamp() - lastStartTime > 30;
    }

    public int GetLevelConsumeTime()
    {
        int lastStartTime = PlayerPrefs.GetInt("level_start_time",0);
        // Elapsed time since the last RecordLevelStarTime, in the same units as the timestamp,
        // with the same 0 default.
        return TimeUtil.GetCurentUnixTimeStamp() - lastStartTime;
    }

}
