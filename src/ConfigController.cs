/*
 * Reads tuning values from a JSON config string supplied by PlatformUtils.getConfigString, with a
 * hardcoded fallback for each value. Every getter goes through GetTrigger, which fetches and
 * reparses the whole string on each call and returns one top-level section. Each getter then reads
 * a field from that section, or returns its own default when the section is absent. Nothing is
 * cached between calls.
 */
using UnityEngine;

public class ConfigController
{
    /// <summary>
    /// Same result as GetTrigger for the same key.
    /// </summary>
    public static SimpleJSON.JSONNode GetServerTrigger(string key)
    {
        return GetTrigger(key);
    }

    /// <summary>
    /// Returns null when the config string is null or empty, or when parsing throws; the empty
    /// catch turns any parse failure into a null result. Otherwise it returns the node under the
    /// given top-level key.
    /// </summary>
    public static SimpleJSON.JSONNode GetTrigger(string key)
    {
        SimpleJSON.JSONNode data = null;
        string value = PlatformUtils.getConfigString();
        try
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            data = SimpleJSON.JSON.Parse(value);
            data = data[key];
        }
        catch
        {
        }
        return data;
    }

    public static int GetFreeWatchCommunityLevel()
    {
        SimpleJSON.JSONNode n = GetTrigger("community");
        // The default of 20 applies only when the whole "community" section is missing. If the
        // section exists but lacks "freeWatchLevel", the result is whatever AsInt yields for a
        // missing field, not 20; the other single-field getters share this rule.
        if (n != null)
            return n["freeWatchLevel"].AsInt;
        return 20;
    }

    public static int GetContinuePageShowInterval()
    {
        SimpleJSON.JSONNode n = GetTrigger("continue_page");
        if (n != null)
            return n["interval"].AsInt;
        return 1;
    }

    public static int IsContinuePageEnable()
    {
        SimpleJSON.JSONNode n = GetTrigger("continue_page");
        if (n != null)
            return n["enable"].AsInt;
        return 1;
    }

    public static int GetContinuePageBeginLevel()
    {
        SimpleJSON.JSONNode n = GetTrigger("continue_page");
        if (n != null)
            return n["beginLevel"].AsInt;
        return 20;
    }

    public static int GetContinuePageStyle()
    {
        SimpleJSON.JSONNode n = GetTrigger("continue_page");
        if (n != null)
            return n["style"].AsInt;
        return 0;
    }

    public static int GetInterstialTestMode()
    {
        SimpleJSON.JSONNode n = GetTrigger("interstial");
        if (n != null)
            return n["test_mode"].AsInt;
        return 0;
    }

    public static int GetInterstialTestMultipleTimes()
    {
        SimpleJSON.JSONNode n = GetTrigger("interstial");
        if (n != null)
            return n["test_multiple"].AsInt;
        return 2;
    }

    public static int GetInterstialInterval()
    {
        SimpleJSON.JSONNode n = GetTrigger("interstial");
        if (n != null)
            return n["interval"].AsInt;
        return 60;
    }

    public static int GetRewardedViewNumForInterstialAd()
    {
        SimpleJSON.JSONNode n = GetTrigger("interstial");
        if (n != null)
            return n["rewardAdNum"].AsInt;
        return 3;
    }

    public static int GetInterstialLevelTimes()
    {
        SimpleJSON.JSONNode n = GetTrigger("interstial");
        if (n != null)
            return n["level_times"].AsInt;
        return 1;
    }

    public static int GetChallengeInterstialLevelTimes()
    {
        SimpleJSON.JSONNode n = GetTrigger("interstial");
        if (n != null)
            return n["challenge_retry_times"].AsInt;
        return 10;
    }

    public static float[] GetInterstialTimesMultiple()
    {
        // The four slots start at 1. A config array fills them from the front, so a shorter array
        // leaves trailing 1s.
        float[] result = new float[] { 1, 1, 1, 1};
        SimpleJSON.JSONNode n = GetTrigger("interstial");
        if (n != null)
        {
            SimpleJSON.JSONArray array = n["multiple"].AsArray;
            // Entries past the fourth are skipped by the bounds check. For example, [2, 3, 4, 5,
            // 6] gives {2, 3, 4, 5}, and [2, 3] gives {2, 3, 1, 1}.
            for (int i = 0; i < array.Count; ++i)
            {
                if (i < result.Length)
                {
                    result[i] = array[i];
                }
            }
        }
        return result;
    }

    public static bool IsRetryShowInterstialAd()
    {
        SimpleJSON.JSONNode n = GetTrigger("interstial");
        // Only an exact value of 1 counts as true; 0, 2 or a missing field all give false.
        if (n != null)
            return n["isRetryShowAd"].AsInt == 1;
        return false;
    }

    public static int GetChapterOnRetryShowInterstialAd()
    {
        SimpleJSON.JSONNode n = GetTrigger("interstial");
        if (n != null)
            return n["retryShowAdChapter"].AsInt;
        return 3;
    }

    public static int GetInitInkVolume()
    {
        SimpleJSON.JSONNode n = GetTrigger("ink");
        if (n != null)
            return n["init"].AsInt;
        return 5000;
    }

    public static int GetInkVolumeLeftForSupply()
    {
        SimpleJSON.JSONNode n = GetTrigger("ink");
        if (n != null)
            return n["supply"].AsInt;
        return 2500;
    }

    public static float[] GetWinPageRewardParam()
    {
        // Slot 0 is the maximum reward, slot 1 the maximum multiple and slot 2 the minimum
        // multiple.
        float[] result = new float[] { 500, 1.5f, 1.1f };
        SimpleJSON.JSONNode n = GetTrigger("winpage");
        if (n != null)
        {
            // Unlike the other getters, each field is overridden only when present, so a partial
            // section keeps the remaining defaults. For example, {"max_multiple": 2} gives {500,
            // 2, 1.1}.
            if (n["max_reward"] != null)
                result[0] = n["max_reward"].AsFloat;
            if (n["max_multiple"] != null)
                result[1] = n["max_multiple"].AsFloat;
            if (n["min_multiple"] != null)
                result[2] = n["min_multiple"].AsFloat;
            return result;
        }
        return result;
    }

    public static int GetFloatHintTestStyle()
    {
        SimpleJSON.JSONNode n = GetTrigger("float_hint");
        if (n != null)
            return n["style"].AsInt;
        return 1;
    }

    public static int GetVerifyIAPEnabled()
    {
        SimpleJSON.JSONNode n = GetTrigger("verify_iap");
        // "verify_iap" is read as a scalar top-level value rather than an object with named
        // fields; the same holds for "level_test", "stickman_level_new", "disable_vip" and
        // "disableLoadAdWhenRetry".
        if (n != null)
            return n.AsInt;
        return 0;
    }

    public static int GetLevelTestMode()
    {
        SimpleJSON.JSONNode n = GetTrigger("level_test");
        if (n != null)
            return n.AsInt;
        return 0;
    }

    public static int IsStickmanLevelTest()
    {
        SimpleJSON.JSONNode n = GetTrigger("stickman_level_new");
        if (n != null)
            return n.AsInt;
        return 0;
    }

    public static bool IsRewardBtnFreeEnable()
    {
        SimpleJSON.JSONNode n = GetTrigger("winpage");
        if (n != null)
            return n["reward_free"].AsInt == 1;
        return false;
    }

    public static bool IsVIPFuncHide()
    {
        SimpleJSON.JSONNode n = GetTrigger("disable_vip");
        if (n != null)
            return n.AsInt == 1;
        return false;
    }

    /// <summary>
    /// The result depends only on the "disableLoadAdWhenRetry" flag being exactly 1, whatever value
    /// place has.
    /// </summary>
    public static bool IsDisableLoadAdWhenRetry(int place)
    {
        SimpleJSON.JSONNode n = GetTrigger("disableLoadAdWhenRetry");
        if (n != null)
            return n.AsInt == 1;
        return false;
    }
}
