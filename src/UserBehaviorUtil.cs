using SimpleJSON;

// reports the taps of a player being followed (a new player, once the first play starts) as Firebase "user_behavior"
public static class UserBehaviorUtil
{
    // withLevel: the tap was made in a level, whose name goes with it
    public static void TrackUserBehavior(string page, string click, bool withLevel)
    {
        TrackUserBehavior(page, click, withLevel ? GameRecord.GetLevelName(GameRecord.CurrentLevel) : null);
    }

    public static void TrackUserBehavior(string page, string click, string levelName)
    {
        if (!Reg.isRecordUserBehavior)
        {
            return;
        }
        JSONObject json = new JSONObject();
        json.Add("page", page);
        json.Add("click_name", click);
        if (levelName != null)
        {
            json.Add("level_name", levelName);
        }
        FirebaseAnalyticsUtil.SendEvent(FireBaseEventName.EVENT_USER_BEHAVIOR, json.ToString());
    }
}
