/*
 * Wraps Unity PlayerPrefs with typed helpers and the game's named flags, counters and deadlines.
 * Booleans are stored as the ints 1 and 0. Time rules store Unix timestamps and compare them with
 * the current one from TimeUtil. The setters only write, and Save flushes.
 */
using UnityEngine;
using Utils;

// PlayerPrefs with the game's own keys (PrefKeys) and their rules
public static class CPlayerPrefs
{
    /// <summary>
    /// 1800 seconds, which is added to the current time when free coins are granted.
    /// </summary>
    private const int FREE_COINS_WAIT_SECONDS = 30 * 60;
    /// <summary>
    /// The time of the last counted view is kept under the count's key plus "_time".
    /// </summary>
    private const string REWARDED_AD_VIEW_TIME = PrefKeys.PREF_KEY_REWARDED_AD_VIEW_COUNT + "_time";

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        // Only a stored 1 reads as true; any other stored int reads as false.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }

    public static bool IsFirstTimePlay()
    {
        // Defaults to true, so a fresh install counts as a first play until this is set to false.
        return GetBool(PrefKeys.PREF_KEY_IS_FIRST_PLAY, true);
    }

    public static void SetFirstTimePlay(bool value)
    {
        SetBool(PrefKeys.PREF_KEY_IS_FIRST_PLAY, value);
    }

    public static void SetUsedHint(bool value)
    {
        SetBool(PrefKeys.PREF_KEY_EVER_USED_HINT, value);
    }

    public static bool EverShowEraserGuide()
    {
        return GetBool(PrefKeys.PREF_KEY_EVER_SHOW_ERASER_GUIDE, false);
    }

    public static bool IsFreeSpinRewardUsed()
    {
        return GetBool(PrefKeys.PREF_KEY_IS_FREE_SPIN_REWARD_USED, false);
    }

    public static bool IsChallengeNewChange()
    {
        return GetBool(PrefKeys.PREF_KEY_CHALLENGE_NEW_BADGE, true);
    }

    public static void SetChallengeNewChangeRead()
    {
        SetBool(PrefKeys.PREF_KEY_CHALLENGE_NEW_BADGE, false);
    }

    public static void RecordRewardCoinGotTime()
    {
        SetInt(PrefKeys.LAST_GET_SUPERIOR_BUNDLE_COIN_TIME, TimeUtil.GetCurentUnixTimeStamp());
    }

    public static int GetLastRewardCoinGotTime()
    {
        return GetInt(PrefKeys.LAST_GET_SUPERIOR_BUNDLE_COIN_TIME, 0);
    }

    public static void RecordFloatPigShowTime()
    {
        SetInt(PrefKeys.PREF_LAST_FLOAT_PIG_SHOW_TIME, TimeUtil.GetCurentUnixTimeStamp());
    }

    public static bool IsOverInterstialInterval()
    {
        // With nothing stored, the last time reads 0, so the elapsed value is the whole current
        // timestamp.
        return TimeUtil.GetCurentUnixTimeStamp() - GetInt(PrefKeys.LAST_SHOW_INTERSTIAL_AD_TIME, 0) >= ConfigController.GetInterstialInterval();
    }

    // the time-limited superior bundle offer is on
    public static bool IsSuperiorBundleGuideShow()
    {
        // With no end time stored, the default 0 keeps this false.
        return TimeUtil.GetCurentUnixTimeStamp() < GetInt(PrefKeys.PREF_KEY_SUPER_BUNDLE_END_TIME, 0);
    }

    // rewarded videos watched today
    public static int GetRewardedAdViewCount()
    {
        // The count falls back to 0 when TimeUtil.IsLater holds between now and the last view's
        // time; otherwise the stored count is returned.
        return TimeUtil.IsLater(TimeUtil.GetCurentUnixTimeStamp(), GetInt(REWARDED_AD_VIEW_TIME, 0)) ? 0 : GetInt(PrefKeys.PREF_KEY_REWARDED_AD_VIEW_COUNT, 0);
    }

    public static void AddRewardTimes()
    {
        // The count is read through the reset rule before one is added. The time is stored
        // afterwards, so the next read compares against this view.
        SetInt(PrefKeys.PREF_KEY_REWARDED_AD_VIEW_COUNT, GetRewardedAdViewCount() + 1);
        SetInt(REWARDED_AD_VIEW_TIME, TimeUtil.GetCurentUnixTimeStamp());
    }

    public static int GetFreeBoostTimes()
    {
        return GetInt(PrefKeys.PREF_FREE_BOOST_TIMES, 0);
    }

    public static void AddFreeBoostTimes(int times)
    {
        SetInt(PrefKeys.PREF_FREE_BOOST_TIMES, GetFreeBoostTimes() + times);
    }

    public static void RemoveFreeBoostTimes()
    {
        // Never goes below 0, even when called with no boosts left.
        SetInt(PrefKeys.PREF_FREE_BOOST_TIMES, Mathf.Max(0, GetFreeBoostTimes() - 1));
    }

    // free coins, then a wait before the next free coins
    public static void AddFreeCoinsEndTime()
    {
        // The end time is now plus the wait, so IsInFreeCoinsTime stays true for the next 1800
        // seconds.
        SetInt(PrefKeys.PREF_KEY_FREE_COINS_END_TIME, TimeUtil.GetCurentUnixTimeStamp() + FREE_COINS_WAIT_SECONDS);
    }

    public static bool IsInFreeCoinsTime()
    {
        return FreeCoinsSecondsLeft() > 0;
    }

    public static string GetFreeCoinsClockTimeLeft()
    {
        return GetFreeCoinsTimeLeft();
    }

    public static string GetFreeCoinsTimeLeft()
    {
        int seconds = Mathf.Max(0, FreeCoinsSecondsLeft());
        // A negative time clamps to 0. For example, 125 seconds left gives "02:05", and a full
        // wait gives "30:00".
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    private static int FreeCoinsSecondsLeft()
    {
        // With no end time stored the result is negative, which the callers treat as no time left.
        return GetInt(PrefKeys.PREF_KEY_FREE_COINS_END_TIME, 0) - TimeUtil.GetCurentUnixTimeStamp();
    }
}
