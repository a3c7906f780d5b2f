/*
 * Gathers shared game definitions in one place: enums for game modes, gifts, ink colours, shop
 * items, upgrades, spin rewards and guides, plus two serializable reward structs and a static
 * class of string key constants. Nothing here runs logic; other code reads these values, so
 * renumbering an enum member or changing a key string changes what every user of it sees.
 */
using System;

/// <summary>
/// Internal, so it is visible only inside its own assembly, unlike the public enums below. Its four
/// values are fixed at 0 to 3.
/// </summary>
internal enum GameMode
{
	Normal = 0,
	Continuous = 1,
	ContinuousVertical = 2,
	ContinuousHorizontal = 3
}

/// <summary>
/// Serializable lets the struct's public fields be written out by serializers that honour the
/// attribute, so a list of these can be stored or edited as data. Here chance is an int, while the
/// spin struct below uses a float.
/// </summary>
[Serializable]
public struct ScratcherRewardItemValue
{
	public GiftType itemType;
	public int chance;
}

/// <summary>
/// Pairs a spin reward kind with an integer amount and a floating-point chance, so one entry
/// describes both what is given and its odds field.
/// </summary>
[Serializable]
public struct SpinRewardItemValue
{
	public SpinRewardItemType itemType;
	public int itemValue;
	public float chance;
}
/// <summary>
/// Every member has an explicit number, so adding a new member does not shift the rest. Changing an
/// existing number changes what any stored integer of this type refers to.
/// </summary>
public enum GiftType
{
	None = 0,
	Coin_50_100 = 1,
	Coin_50_200 = 2,
	Coin_100_150 = 3,
	Coin_100_200 = 4,
	Coin_200_300 = 5,
	Coin_300_500 = 6,
	Coin_400_600 = 7,
	Coin_800_1200 = 8,
	Coin_100 = 9,
	Coin_50 = 10,
	Coin_150 = 11,
	Coin_250 = 12,
	Coin_300 = 13,
	Coin_500 = 14,
	Coin_240 = 15,
	Coin_200 = 16,

	/// <summary>
	/// Non-coin gifts continue the numbering straight after the last coin entry, which is 16.
	/// </summary>
	SpinReward = 17,
	SpinReward_Box = 18,
	Ball = 19,
	EffectBall = 20,
	Skin = 21,
	Hint = 22,
	InkColor = 23,
	ScratchCard = 24,
	Ball_RandomCoin = 25,
	Ink_RandomCoin = 26,
	Stickman = 27,
	DoubleCoins = 28,
	Boost1 = 29,
	Boost2 = 30,
	NoAd = 31,
	TheUnlockItem = 32,
	NewUpgradeStickman = 33,
	Luncky_Spin = 34,
	Dream_Spin = 35,
}

/// <summary>
/// No explicit values, so C# numbers them from zero: LeftUp is 0 and Circle is 1.
/// </summary>
public enum ParticleMoveType
{
	LeftUp,
	Circle,
}

public enum InkColorType
{
	Black = 0,
	Red = 1,
	Blue = 2,
	Orange = 3,
	Green = 4,
	Purple = 5,

	/// <summary>
	/// These two names alias Black (0) and Purple (5) to mark an inclusive range; looping from
	/// InkColorTypeStart to InkColorTypeEnd visits six colours. A colour added after Purple stays
	/// outside that range unless InkColorTypeEnd is moved to it. Enum.GetNames also lists these
	/// aliases, so it returns eight names for six values.
	/// </summary>
	InkColorTypeStart = Black,
	InkColorTypeEnd = Purple
}

public enum ShowcaseSegmentType
{
	Stage,
	Dress
}

public enum PropItemType
{
	Blank = 0,
	Ball = 1,
	InkColor = 2,
	Star = 3
}

public enum SceneSkinColorType
{
	StaticObstacle = 0,
	/// <summary>
	/// Takes the value 1 implicitly, one more than StaticObstacle.
	/// </summary>
	DynamicObstacle
}

public enum SceneSkinType
{
	Default = 0,
	Sky,
	Candy
}

public enum ShopItemType
{
	NewUser = 0,
	Video = 1,
	Video_Supply = 2,
	Price = 3,
}

/// <summary>
/// Only Stereo is numbered, so Light, Dancer and Stickman become 1, 2 and 3. Inserting a member
/// shifts every one after it.
/// </summary>
public enum StickUpgradeType
{
	Stereo = 0,//小蜜蜂
	Light,//小灯泡
	Dancer,//小舞者（避障式）
	Stickman,//点击升级
}
public enum StageUpgradeButtonType
{
	ItemUpgrade = 0,
	StickmanUpgrade
}
/// <summary>
/// Numbering is implicit from Ball = 0, so each member's value is its position: CoinPack50 is 2,
/// Booster1 is 10 and Empty is 16. Inserting a member mid-list renumbers all that follow, unlike
/// GiftType.
/// </summary>
public enum SpinRewardItemType
{
	Ball = 0,
	InkColor,
	CoinPack50,
	CoinPack150,
	CoinPack250,
	CoinPackSmall,
	CoinPackMedium,
	CoinPack300,
	CoinPack500,
	DoubleCoins,
	Booster1,
	Booster2,
	Stickman,
	RemoveAds,
	Random,
	Hint,
	Empty
}

public enum StarType
{
	Default = 0,
	Halo
}

public enum WatchCommunityEventType
{
	PlayVideo,
	GoToCommunity
}

/// <summary>
/// Each value is a const, so the compiler copies the string into every caller; changing one needs
/// callers in other assemblies rebuilt. Only the string is ever matched, never the identifier.
/// </summary>
public static class PrefKeys
{
	public const string REPORT_FIELDS = "report_fields";
	/// <summary>
	/// 无限墨水
	/// </summary>
	public const string IS_INFINITE_INK = "is_infinite_ink";

	//领取到墨水的时间
	public const string PREF_KEY_FREE_INK = "free_ink";

    public const string PREF_KEY_USE_GIFT_INK_COUNT = "use_gift_ink_count";
    public const string PREF_KEY_LAST_GET_GIFT_INK_TIME = "last_get_gift_ink_time";

    public const string PREF_KEY_USE_SHOP_FREE_INK_COUNT = "use_shop_free_ink_count";
    public const string PREF_KEY_LAST_GET_SHOP_FREE_INK_TIME = "last_get_shop_free_ink_time";

    /// <summary>
    /// The identifier and its string are spelled differently; code using this key sees only the
    /// string "level_failure_times".
    /// </summary>
    public const string PREF_KEY_LEVEL_FALIURE_TIMES = "level_failure_times";

	public const string PREF_KEY_HINT_REWARD_REMIND_DIALOG_SHOWN = "hint_reward_remind_dialog_shown";

	public const string PREF_KEY_INK_SUPPLY_REMIND = "ink_supply_remind";

	public const string PREF_KEY_SHOWN_MORE_INK_GUIDE = "shown_more_ink_guide";

	public const string PREF_KEY_SHOWN_COST_COINS_FOR_HINT = "shown_cost_coins_for_hint";
	public const string PREF_KEY_SHOWN_NAV_BAR_COST_COINS_FOR_HINT = "shown_nav_bar_cost_coins_for_hint";

	/// <summary>
	/// Several keys here have a string that differs from its identifier (this one, and the stage
	/// entry guide keys below); renaming the identifier alone keeps the key the same.
	/// </summary>
	public const string PREF_KEY_SHOWN_PORTAL_TIP = "show_protal_tip";

	public const string PREF_KEY_SHOWN_CHALLENGE_GUIDE_1 = "show_challenge_guide_1";
	public const string PREF_KEY_SHOWN_CHALLENGE_GUIDE_2 = "show_challenge_guide_2";
	public const string PREF_KEY_SHOWN_CHALLENGE_GUIDE1_COUNT = "show_challenge_guide1_count";
	public const string PREF_KEY_SHOWN_CHALLENGE_GUIDE2_COUNT = "show_challenge_guide2_count";
	public const string PREF_KEY_SHOWN_CHALLENGE_GUIDE3_COUNT = "show_challenge_guide3_count";

	public const string PREF_KEY_IS_GOT_TUTORIA_COIN = "is_got_tutoria_coin";

	public const string PREF_KEY_SHOWN_NOTIFICATIN_GUIDE = "show_notification_guide";
	public const string PREF_KEY_REQUEST_NOTIFICATION = "request_notification";

	public const string PREF_KEY_CHALLENGE_NEW_BADGE = "challenge_new_badge";

	public const string PREF_KEY_NO_ADS_FIRST_TIME = "no_ads_first_time";
	public const string PREF_KEY_NO_ADS_END_TIME = "no_ads_end_time";

	public const string PREF_KEY_IS_FIRST_PLAY = "is_first_play";
    public const string PREF_KEY_EVER_USED_HINT = "ever_used_hint";
    public const string PREF_KEY_EVER_SHOW_FREE_COIN_GUIDE = "ever_show_free_coin_guide";
    public const string PREF_KEY_EVER_SHOW_ERASER_GUIDE = "ever_show_eraser_guide";
    public const string PREF_KEY_IS_FIRST_OPEN_SHOP = "is_first_open_shop";
    public const string PREF_KEY_EVER_SHOW_STICKMAN_GUIDE = "ever_show_stickman_guide";
    public const string PREF_KEY_NO_ADS_ENTERY_IN_WIN_PAGE = "no_ads_entery_in_win_page";
    public const string PREF_KEY_NO_ADS_TUTORIAL = "no_ads_tutorial";

    public const string PREF_KEY_IS_SHOW_FIRST_FAIL_HINT_GUIDE = "is_show_first_fail_hint_guide";
	public const string PREF_KEY_IS_SHOW_NEXT_BTN_GUIDE = "is_show_next_btn_guide";
    public const string PREF_KEY_IS_SHOW_VIDEO_BTN_GUIDE = "is_show_video_btn_guide";
    public const string PREF_KEY_IS_SHOW_BEST_SOLUTION_GUIDE = "is_show_best_solution_guide";
    public const string PREF_KEY_IS_SHOW_STAGE_ENTRY_GUIDE = "is_show_stage_enrty_guide";
    public const string PREF_KEY_IS_SHOW_STAGE_STICK_UPGRADE_ENTRY_GUIDE = "is_show_stage_stick_upgrade_enrty_guide";
    public const string PREF_KEY_IS_FIRST_FAIL = "is_first_fail";
    public const string PREF_KEY_IS_SHOW_HINT = "is_show_hint";
    public const string PREF_KEY_IS_FREE_SPIN_REWARD_USED = "is_free_spin_reward_used";

    public const string APPEVENT_REWARD_VIDEO = "appevent_reward_video";
	public const string APPEVENT_HINT = "appevent_hint";
	public const string APPEVENT_LEVEL_ = "appevent_level_";

	public const string GUIDE_CHALLENGE_REVIVE_FIRST_TIME = "guide_challenge_revive_first_time";

	//每日广告看的次数
	public const string PREF_KEY_REWARDED_AD_VIEW_COUNT = "rewarded_ad_view_count";
	public const string LAST_SHOW_INTERSTIAL_AD_TIME = "last_show_interstial_ad_time";

	/// <summary>
	/// The string drops the "last_" that the identifier carries, so the identifier is no guide to
	/// the actual key text.
	/// </summary>
	public const string LAST_GET_SUPERIOR_BUNDLE_COIN_TIME = "get_superior_bundle_coin_time";

	public const string SHOW_SUPERIOR_BUNDLE_ENTRY_COUNT = "show_superior_bundle_entry_count";

	public const string PREF_KEY_FREE_COINS_END_TIME = "free_coins_end_time";

	public const string CHALLENGE_MAX_SCORE_ = "challenge_max_score_";

	public const string PREF_KEY_SUPER_BUNDLE_END_TIME = "super_bundle_end_time";

	public const string IS_SHOW_STICK_GUIDE = "is_show_stick_guide";
	public const string IS_SHOW_DREAM_GUIDE = "is_show_dream_guide";
	public const string IS_SHOW_STAGE_UPGRADE_GUIDE = "is_show_stage_upgrade_guide";
	public const string IS_SHOW_STICKMAN_UPGRADE_GUIDE = "is_show_stickman_upgrade_guide";
	public const string STAGE_UPGRADE_GUIDE_LEVELS = "stage_upgrade_guide_levels";
	public const string IS_SHOW_WP_STAGE_UPGRADE_GUIDE = "is_show_wp_stage_upgrade_guide";
	public const string LEVEL_START_TIME = "level_start_time";

	public const string PREF_KEY_STAGE_ITEM_LEVEL = "stage_item_level";
	public const string PREF_KEY_STAGE_STICKMAN_LEVEL = "stage_stickman_level";
	public const string PREF_KEY_STAGE_LEVEL = "stage_level";
	public const string PREF_KEY_STAGE_SELECTED_STICKMAN_LEVEL = "stage_selected_stickman_level";
	public const string PREF_KEY_STAGE_SELECTED_STICKMAN_ID = "stage_selected_stickman_id";
	/// <summary>
	/// Holds a composite-format placeholder rather than a final key; passing it to string.Format
	/// with 3 yields "stage_unlocked_stickman_3", giving one key per id.
	/// </summary>
	public const string PREF_KEY_STAGE_UNLOCKED_STICKMAN_FORMAT_ID = "stage_unlocked_stickman_{0}";

	public const string PREF_KEY_WELCOME_BACK_FIRST_TIME = "welcome_back_first_time";
	public const string PREF_KEY_WELCOME_BACK_SHOW_TIME = "welcome_back_show_time";

	public const string PREF_LAST_FLOAT_PIG_SHOW_TIME = "float_pig_show_time";

	//boost
	public const string PREF_FREE_BOOST_TIMES = "free_boost_times";
	public const string PREF_DOUBLE_COINS_FUNC_ENABLE = "double_coins_func_enable";
	public const string PREF_DOUBLE_COINS_FUNC_START_TIME = "double_coins_func_start_time";

	public const string IS_SHOW_BOOST_REWARD_GUIDE = "is_show_boost_reward_guide";
	public const string IS_GOT_FREE_DOUBLE_COINS = "is_got_free_double_coins";

    public const string FREE_FLOAT_PIG_COUNT = "free_float_pig_count";
   
    public const string FREE_SKIP_LEVEL_COUNT = "free_skip_level_count";

	public const string LAST_WATCH_VIDEO_AD_TIME = "last_watch_video_ad_time";
    public const string LAST_GET_VIP_REWARD_COIN_TIME = "get_vip_reward_coin_time";
    public const string WATCH_VIDEO_AD_COUNT = "watch_video_ad_count";
    public const string WATCH_VIDEO_AD_TOTAL_COUNT = "watch_video_ad_total_count";

    /// <summary>
    /// The string shortens "main_page" to "mp", so a search for the identifier's words will not
    /// find this key text.
    /// </summary>
    public const string LAST_MAIN_PAGE_SHOW_VIP_GUIDE_TIME = "last_mp_show_vip_guide_time";


}

/// <summary>
/// Implicitly numbered 0 to 5 in declaration order, so Boost is 5.
/// </summary>
public enum StageGuideType
{
	Play,
	ItemUpgrade,
	StickmanUpgrade,
	SecondPlay,
	ThirdPlay,
	Boost
}

/// <summary>
/// Internal like GameMode, with SlideIn, SlideOut and FadeOutIn taking 0, 1 and 2.
/// </summary>
internal enum TransitionType
{
	SlideIn,
	SlideOut,
	FadeOutIn
}
