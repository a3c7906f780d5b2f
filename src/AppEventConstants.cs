/// <summary>
/// Defines three string constants that pair in-game actions with standard mobile analytics event
/// names.
/// </summary>
public class AppEventConstants
{
	public const string EVENT_NAME_ACHIEVED_LEVEL = "fb_mobile_level_achieved";     //完成某一关
    public const string EVENT_NAME_REWARD_VIDEO = "fb_mobile_initiated_checkout";   //观看奖励视频
    public const string EVENT_NAME_HINT = "fb_mobile_search";   //使用hint
}
