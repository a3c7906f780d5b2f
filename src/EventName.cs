/// <summary>
/// String constants used as event names and passed to the event dispatcher, as the scratch card
/// does for its cost and reward events. Most come in groups of four for one rewarded-video
/// placement (loaded, rewarded, closed, clicked), followed by game, shop, payment and stage events.
/// Dispatch matches on the string value, so each value should stay distinct, and changing a value
/// means changing every place that listens for it.
/// </summary>
public class EventName {
    /// <summary>
    /// Login video group. The other video groups follow the same loaded, rewarded, closed, clicked
    /// order with camelCase values.
    /// </summary>
    public const string LOGIN_VIDEO_LOADED = "loginVideoLoaded";
    public const string LOGIN_VIDEO_REWARDED = "loginVideoRewarded";
    public const string LOGIN_VIDEO_CLOSED = "loginVideoClosed";
    public const string LOGIN_VIDEO_CLICKED = "loginVideoClicked";

    public const string DOUBLE_VIDEO_LOADED = "doubleVideoLoaded";
    public const string DOUBLE_VIDEO_REWARDED = "doubleVideoRewarded";
    public const string DOUBLE_VIDEO_CLOSED = "doubleVideoClosed";
    public const string DOUBLE_VIDEO_CLICKED = "doubleVideoClicked";

    public const string GETINK_VIDEO_LOADED = "getInkVideoLoaded";
    public const string GETINK_VIDEO_REWARDED = "getInkVideoRewarded";
    public const string GETINK_VIDEO_CLOSED = "getInkVideoClosed";
    public const string GETINK_VIDEO_CLICKED = "getInkVideoClicked";

    public const string GIFT_VIDEO_LOADED = "giftVideoLoaded";
    public const string GIFT_VIDEO_REWARDED = "giftVideoRewarded";
    public const string GIFT_VIDEO_CLOSED = "giftVideoClosed";
    public const string GIFT_VIDEO_CLICKED = "giftVideoClicked";


    public const string HINT_VIDEO_LOADED = "hintVideoLoaded";
    public const string HINT_VIDEO_REWARDED = "hintVideoRewarded";
    public const string HINT_VIDEO_CLOSED = "hintVideoClosed";
    public const string HINT_VIDEO_CLICKED = "hintVideoClicked";

    public const string SUPPLY_INK_VIDEO_LOADED = "supplyInkVideoLoaded";
    public const string SUPPLY_INK_VIDEO_REWARDED = "supplyInkVideoRewarded";
    public const string SUPPLY_INK_VIDEO_CLOSED = "supplyInkVideoClosed";
    public const string SUPPLY_INK_VIDEO_CLICKED = "supplyInkVideoClicked";

    public const string CHALLENGE_VIDEO_LOADED = "challengeVideoLoaded";
    public const string CHALLENGE_VIDEO_REWARDED = "challengeVideoRewarded";
    public const string CHALLENGE_VIDEO_CLOSED = "challengeVideoClosed";
    public const string CHALLENGE_VIDEO_CLICKED = "challengeVideoClicked";

    public const string INK_BOTTLES_SHOP_VIDEO_LOADED = "inkBottlesShopVideoLoaded";
    public const string INK_BOTTLES_SHOP_VIDEO_REWARDED = "inkBottlesShopVideoRewarded";
    public const string INK_BOTTLES_SHOP_VIDEO_CLOSED = "inkBottlesShopVideoClosed";
    public const string INK_BOTTLES_SHOP_VIDEO_CLICKED = "inkBottlesShopVideoClicked";

    public const string LUCKY_SPIN_VIDEO_LOADED = "luckySpinVideoLoaded";
    public const string LUCKY_SPIN_VIDEO_REWARDED = "luckySpinVideoRewarded";
    public const string LUCKY_SPIN_VIDEO_CLOSED = "luckySpinVideoClosed";
    public const string LUCKY_SPIN_VIDEO_CLICKED = "luckySpinVideoClicked";

    public const string CHAPTER_REWARD_VIDEO_LOADED = "chapterRewardVideoLoaded";
    public const string CHAPTER_REWARD_VIDEO_REWARDED = "chapterRewardVideoRewarded";
    public const string CHAPTER_REWARD_VIDEO_CLOSED = "chapterRewardVideoClosed";
    public const string CHAPTER_REWARD_VIDEO_CLICKED = "chapterRewardVideoClicked";

    /// <summary>
    /// Non-video events use snake_case values, unlike the camelCase video groups.
    /// </summary>
    public const string EVENT_REFRESH_STAR_COUNT = "refresh_star_count";
    public const string EVENT_SHOW_STAR_WIN = "show_star_win";
    public const string EVENT_SHOW_STAR_FAIL = "show_star_fail";
    public const string EVENT_SHOW_ENDING = "show_ending";
    public const string EVENT_START_RECORD = "start_record";

    public const string PAYMENT_FAILED = "payment_failed";
    public const string PAYMENT_SUCCESSED = "payment_successed";

    public const string EVENT_START_GIFT_INK_TIMER = "start_gift_ink_timer";

    public const string VIP_LOGIN = "vip_login";
    public const string VIP_SUBSCRIBE_SUCCESS = "vip_subscribe_success";

    public const string EVENT_CHANGE_GRAVITY_SCALE = "change_gravity_scale";
    public const string EVENT_BALL_GRAVITY_SCALE = "ball_gravity_scale";

    public const string EVENT_WATCH_PLAY_VIDEO = "watch_play_video";

    public const string EVENT_SHOW_MAGNIFY_GLASS = "show_magnify";
    public const string EVENT_HIDE_MAGNIFY_GLASS = "hide_magnify";

    public const string HINT_3_FAIL_VIDEO_LOADED = "hint3failVideoLoaded";
    public const string HINT_3_FAIL_VIDEO_REWARDED = "hint3failVideoRewarded";
    public const string HINT_3_FAIL_VIDEO_CLOSED = "hint3failVideoClosed";
    public const string HINT_3_FAIL_VIDEO_CLICKED = "hint3failVideoClicked";

    public const string CHALLENGE_CONTINUE_VIDEO_LOADED = "challengeContinueVideoLoaded";
    public const string CHALLENGE_CONTINUE_VIDEO_REWARDED = "challengeContinueVideoRewarded";
    public const string CHALLENGE_CONTINUE_VIDEO_CLOSED = "challengeContinueVideoClosed";
    public const string CHALLENGE_CONTINUE_VIDEO_CLICKED = "challengeContinueVideoClicked";

    public const string CHALLENGE_CONTINUE2_VIDEO_LOADED = "challengeContinue2VideoLoaded";
    public const string CHALLENGE_CONTINUE2_VIDEO_REWARDED = "challengeContinue2VideoRewarded";
    public const string CHALLENGE_CONTINUE2_VIDEO_CLOSED = "challengeContinue2VideoClosed";
    public const string CHALLENGE_CONTINUE2_VIDEO_CLICKED = "challengeContinue2VideoClicked";

    public const string CHALLENGE_REWARD_VIDEO_LOADED = "challengeRewardVideoLoaded";
    public const string CHALLENGE_REWARD_VIDEO_REWARDED = "challengeRewardVideoRewarded";
    public const string CHALLENGE_REWARD_VIDEO_CLOSED = "challengeRewardVideoClosed";
    public const string CHALLENGE_REWARD_VIDEO_CLICKED = "challengeRewardVideoClicked";

    public const string PLAYING_FREE_COINS_VIDEO_LOADED = "playingFreeCoinsVideoLoaded";
    public const string PLAYING_FREE_COINS_VIDEO_REWARDED = "playingFreeCoinsVideoRewarded";
    public const string PLAYING_FREE_COINS_VIDEO_CLOSED = "playingFreeCoinsVideoClosed";
    public const string PLAYING_FREE_COINS_VIDEO_CLICKED = "playingFreeCoinsVideoClicked";

    public const string WATCH_COMMUNITY_VIDEO_LOADED = "watchCommunityVideoLoaded";
    public const string WATCH_COMMUNITY_VIDEO_REWARDED = "watchCommunityVideoRewarded";
    public const string WATCH_COMMUNITY_VIDEO_CLOSED = "watchCommunityVideoClosed";
    public const string WATCH_COMMUNITY_VIDEO_CLICKED = "watchCommunityVideoClicked";   


    /// <summary>
    /// These values begin with an upper-case letter; a case-sensitive match against a lower-case
    /// spelling will not find them.
    /// </summary>
    public const string NO_ADS_VIDEO_LOADED = "NoAdsVideoLoaded";
    public const string NO_ADS_VIDEO_REWARDED = "NoAdsVideoRewarded";
    public const string NO_ADS_VIDEO_CLOSED = "NoAdsVideoClosed";
    public const string NO_ADS_VIDEO_CLICKED = "NoAdsVideoClicked";

    /// <summary>
    /// The groups from here use abbreviated value prefixes (FLS, FC, FH, FP, TH, SC, SKL) instead
    /// of the constant's wording, so searching stored event strings by the constant name will miss
    /// them.
    /// </summary>
    public const string FLOAT_LUCKY_SPIN_VIDEO_LOADED = "FLSVideoLoaded";
    public const string FLOAT_LUCKY_SPIN_VIDEO_REWARDED = "FLSVideoRewarded";
    public const string FLOAT_LUCKY_SPIN_VIDEO_CLOSED  = "FLSVideoClosed";
    public const string FLOAT_LUCKY_SPIN_VIDEO_CLICKED = "FLSVideoClicked";

    public const string FREE_COINS_VIDEO_LOADED = "FCVideoLoaded";
    public const string FREE_COINS_VIDEO_REWARDED = "FCVideoRewarded";
    public const string FREE_COINS_VIDEO_CLOSED  = "FCVideoClosed";
    public const string FREE_COINS_VIDEO_CLICKED = "FCVideoClicked";

    public const string FLOAT_HINT_VIDEO_LOADED = "FHVideoLoaded";
    public const string FLOAT_HINT_VIDEO_REWARDED = "FHVideoRewarded";
    public const string FLOAT_HINT_VIDEO_CLOSED  = "FHVideoClosed";
    public const string FLOAT_HINT_VIDEO_CLICKED = "FHVideoClicked";

    public const string BOOST_VIDEO_LOADED = "BoostVideoLoaded";
    public const string BOOST_VIDEO_REWARDED = "BoostVideoRewarded";
    public const string BOOST_VIDEO_CLOSED = "BoostVideoClosed";
    public const string BOOST_VIDEO_CLICKED = "BoostVideoClicked";

    public const string FLOAT_PIG_VIDEO_LOADED = "FPVideoLoaded";
    public const string FLOAT_PIG_VIDEO_REWARDED = "FPVideoRewarded";
    public const string FLOAT_PIG_VIDEO_CLOSED  = "FPVideoClosed";
    public const string FLOAT_PIG_VIDEO_CLICKED = "FPVideoClicked";

    public const string TOP_HINT_VIDEO_LOADED = "THVideoLoaded";
    public const string TOP_HINT_VIDEO_REWARDED = "THVideoRewarded";
    public const string TOP_HINT_VIDEO_CLOSED = "THVideoClosed";
    public const string TOP_HINT_VIDEO_CLICKED = "THVideoClicked";

    public const string SCRATCH_VIDEO_LOADED = "SCVideoLoaded";
    public const string SCRATCH_VIDEO_REWARDED = "SCVideoRewarded";
    public const string SCRATCH_VIDEO_CLOSED = "SCVideoClosed";
    public const string SCRATCH_VIDEO_CLICKED = "SCVideoClicked";

    public const string SKIP_LEVEL_VIDEO_LOADED = "SKLVideoLoaded";
    public const string SKIP_LEVEL_VIDEO_REWARDED = "SKLVideoRewarded";
    public const string SKIP_LEVEL_VIDEO_CLOSED = "SKLVideoClosed";
    public const string SKIP_LEVEL_VIDEO_CLICKED = "SKLVideoClicked";

    public const string EVENT_ADD_COINS_ANIM_END = "add_coins_anim_end";
    public const string EVENT_RESTART_GAME = "restart_game";

    public const string EVENT_USE_HINT = "use_hint";
    public const string EVENT_GET_FREE_HINT = "get_free_hint";
    public const string EVENT_CLOSE_DIALOG = "close_dialog";
    public const string EVENT_RETRY_GAME = "on_game_retry";

    public const string EVENT_ENTERY_PORTAL = "entery_portal";
    public const string EVENT_VIDEO_UPLOADED = "video_uploaded";
    public const string EVENT_GO_NEXT_LEVEL = "go_next_level";
    public const string EVENT_START_GAME = "start_game";
    public const string EVENT_GAME_OVER = "game_over";

    public const string EVENT_CATCH_COIN = "catch_coin";

    public const string EVENT_SHOP_DIALOG_CLOSED = "shop_dialog_closed";

    public const string EVENT_ACTIVE_GHOST = "active_ghost";
    public const string EVENT_ACTIVE_GRAVITY = "active_gravity";
    public const string EVENT_SHOW_ERASER_GUIDE = "show_eraser_guide";
    /// <summary>
    /// Dispatched by the scratch card with the coin price as an int payload once enough of the card
    /// is erased.
    /// </summary>
    public const string EVENT_GET_REWARD = "get_reward";
    /// <summary>
    /// Dispatched by the scratch card inside an AppEvent after the coins are deducted.
    /// </summary>
    public const string EVENT_COST_COIN = "cost_coin";
    public const string EVENT_ON_BOARDING_HOT_AIR_BALLOON = "on_boarding_hot_air_balloon";
    public const string EVENT_ADD_LINE = "add_line";
    public const string EVENT_TOUCH_OBSTACLE = "touch_obstacle";
    public const string EVENT_CLOSE_ARCADE_DIALOG = "close_arcade_dialog";

    public const string EVENT_CLOSE_ADD_COINS_COMPLETE = "close_add_coins_complete";
    
    public const string EVENT_CHALLENGE_REVIVE = "challenge_revive";
    public const string EVENT_BALL_TOUCH_PLATFORMER = "ball_touch_platformer";
    public const string EVENT_BOOST_SPEED = "boost_speed";

    /// <summary>
    /// Stage events carry a stage_ prefix in both the constant name and its value.
    /// </summary>
    public const string STAGE_LEVEL_UP_STICKMAN = "stage_level_up_stickman";
    public const string STAGE_LEVEL_UP_HIFI = "stage_level_up_hifi";
    public const string STAGE_LEVEL_UP_LIGHT = "stage_level_up_light";
    public const string STAGE_LEVEL_UP_DANCER = "stage_level_up_dancer";
    public const string STAGE_LEVEL_UP_STAGE = "stage_level_up_stage";
    public const string STAGE_LEVEL_UP_STAGE_MSG = "stage_level_up_stage_msg";
    public const string STAGE_UPGRADE_DLG_CLOSED = "stage_upgrade_dlg_closed";
    public const string STAGE_TOUCH_COUNT_UP = "stage_touch_count_up";
    public const string STAGE_TOUCH_COUNT_REACH_1 = "stage_touch_count_reach_1";
    public const string STAGE_TOUCH_PER = "stage_touch_per";
    public const string STAGE_GUIDE_DIALOG_SHOW = "stage_guide_dialog_show";
    public const string STAGE_GUIDE_1_FINISHED = "stage_guide_1_finished";
    public const string STAGE_GUIDE_2_FINISHED = "stage_guide_2_finished";
    public const string STAGE_GUIDE_ITEM_UPGRADE_FINISHED = "stage_guide_item_upgrade_finished";
    public const string STAGE_GUIDE_STICKMAN_UPGRADE_FINISHED = "stage_guide_stickman_upgrade_finished";
}
