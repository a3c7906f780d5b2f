/// <summary>
/// Firebase Analytics accepts event names of up to 40 letters, digits and underscores, starting
/// with a letter. It reserves the firebase_, google_ and ga_ prefixes. Changing a string starts a
/// new series in reports.
/// </summary>
public static class FireBaseEventName
{
    public const string EVENT_LEVEL_FINISH_TEST = "lf";

    public const string EVENT_USER_BEHAVIOR = "user_behavior";

    public const string PARAMS_CLICK_PURCHASE = "click_purchase";

    public const string PARAMS_PAY_SUCCESS = "pay_success";

    public const string PARAMS_CLICK_AD_NEXT = "click_ad_next";

    /// <summary>
    /// 关卡撤销
    /// </summary>
    public const string PARAMS_LEVEL_UNDONE = "level_undone";

    /// <summary>
    /// 点击hint
    /// </summary>
    public const string PARAMS_HINT_PLAY = "hint_play";
   

   /// <summary>
   /// boost点击
   /// </summary>
   public const string PARAMS_BOOST = "boost_btn";

   /// <summary>
   /// 升级笔(item)
   /// </summary>
   public const string PARAMS_UPGRADE_ITEM = "upgrade_item";

   /// <summary>
   /// 升级人物
   /// </summary>
   public const string PARAMS_UPGRADE_STICKMAN = "upgrade_stickman";

   /// <summary>
   /// 解锁下一关卡
   /// </summary>
   public const string PARAMS_NEXT_STAGE = "next_stage";

   /// <summary>
   /// 点击跳关按钮
   /// </summary>
   public const string PARAMS_SKIP_SHOW = "skip_show";

   /// <summary>
   /// 点击跳关
   /// </summary>
   public const string PARAMS_SKIP_CLICK = "skip_click";

   /// <summary>
   /// 猪猪按钮
   /// </summary>
   public const string PARAMS_FLOAT_PIG_SHOW = "float_pig_show";

   /// <summary>
   /// 点击猪猪按钮
   /// </summary>
   public const string PARAMS_FLOAT_PIG_CLICK = "float_pig_click";

}

/// <summary>
/// Parameter keys follow the same Firebase naming rules and 40-character limit as event names. The
/// string is what gets logged, so keep it even where the constant name differs.
/// </summary>
public static class FireBaseParamsName
{

    /// <summary>
    /// 关卡名称
    /// </summary>
    public const string PARAMS_LEVEL_NAME = "level_name";

    /// <summary>
    /// 使用墨水量(挑战不传)
    /// </summary>
    public const string PARAMS_INK_USED = "ink_used";

    /// <summary>
    /// 墨水线长度(挑战不传）
    /// </summary>
    public const string PARAMS_LINE_LENGTH = "line_length";

    /// <summary>
    /// 总使用墨水量(挑战不传)
    /// </summary>
	public const string PARAMS_TOTAL_INK_USED = "total_ink_used";

    /// <summary>
    /// 重试次数(挑战不传)
    /// </summary>
    public const string PARAMS_RETRY_TIMES = "retry_times";

    /// <summary>
    /// 获得金币数
    /// </summary>
    public const string PARAMS_COIN_VOLUME = "coin_volume";

    /// <summary>
    /// 得星级数(挑战不传)
    /// </summary>
    public const string PARAMS_STAR_LEVEL = "star_level";

    /// <summary>
    /// 使用提示次数(挑战不传)
    /// </summary>
    public const string PARAMS_USE_HINT_COUNT = "use_hint_count";

    /// <summary>
    /// 通关次数
    /// </summary>
    public const string PARAMS_PASS_COUNT = "pass_count";

    /// <summary>
    /// 通关关卡的墨水量(挑战不传)
    /// </summary>
    public const string PARAMS_PASS_TOTAL_INK = "pass_total_ink";

    /// <summary>
    /// 得分（挑战填）
    /// </summary>
    public const string PARAMS_SCORE = "score";

    /// <summary>
    /// 领取奖励类型(挑战不传)
    /// </summary>
    public const string PARAMS_REWARD_TYPE = "reward_type";

    /// <summary>
    /// 关卡用时(挑战不传)
    /// </summary>
    public const string PARAMS_LEVEL_CONSUME_NTIME = "consume_time";

    /// <summary>
    /// 升级item的等级
    /// </summary>
    public const string PARAMS_ITEM_UPGRADE_LEVEL = "item_upgrade_level";

    /// <summary>
    /// 升级人物的等级
    /// </summary>
    public const string PARAMS_STICKMAN_UPGRADE_LEVEL = "stickman_upgrade_level";

    /// <summary>
    /// 当前照片关卡
    /// </summary>
    public const string PARAMS_STAGE_LEVEL = "stage_level";

    /// <summary>
    /// 当前正常关卡
    /// </summary>
    public const string PARAMS_MAX_PASSED_LEVEL = "max_passed_level";

    /// <summary>
    /// 订单号
    /// </summary>
    public const string PARAMS_ORDER_ID = "order_id";

    /// <summary>
    /// 广告id
    /// </summary>
    public const string PARAMS_VIEW_ID = "view_id";

    /// <summary>
    /// 是否免费跳关
    /// </summary>
    public const string PARAMS_SKIP_FREE = "skip_free";

    /// <summary>
    /// 累计观看激励视频的次数
    /// </summary>
	public const string PARAMS_VIDEO_AD_COUNT = "video_ad_count";

    /// <summary>
    /// vip页面来源
    /// </summary>
	public const string PARAMS_VIP_SOURCE = "vip_source";

   /// <summary>
   /// 记录点击按钮的来源页面
   /// </summary>
   public const string PARAMS_PAGE = "page";

   /// <summary>
   /// 点击按钮的名字
   /// </summary>
   public const string PARAMS_CLICK_NAME = "click_name";

    /// <summary>
    /// 关卡信息(渠道、关卡）
    /// </summary>
	public const string PARAMS_LEVEL_INFO = "level_info";

	/// <summary>
    /// hint是否显示(挑战不传)
    /// </summary>
	public const string PARAMS_HINT_TEST = "hint_test";

}//end of class
