    /// <summary>
    /// Holds string constants that name app pages and the button or action events raised on them,
    /// split into one class for pages and one for events. Callers take these values as ready-made
    /// parameter strings, so the text, not the identifier, is what they use.
    /// </summary>
    public static class PageName
    {
        public const string PAGE_HOME = "home";

        public const string PAGE_GAME = "game";

        public const string PAGE_WIN = "win";

        public const string PAGE_CONTINUE = "continue";

        /// <summary>
        /// Challenge pages use the short prefix "cl" rather than the full word.
        /// </summary>
        public const string PAGE_CHALLENGE = "cl";

        public const string PAGE_CHALLENGE_CONTINUE = "cl_continue";

        public const string PAGE_PAUSE = "pause";

        public const string PAGE_CL_PAUSE = "cl_pause";
    }

    /// <summary>
    /// Event names for taps and actions; several strings are shorter than or spelled unlike their
    /// identifiers.
    /// </summary>
    public static class PageEventName
    {
        public const string EVENT_TAP_START = "tap_start";

        public const string EVENT_CHALLENGE = "challenge_entry";

        public const string EVENT_SHOP = "shop";

        public const string EVENT_COIN_SHOP = "coin_shop";

        public const string EVENT_NO_ADS = "no_ads";

        public const string EVENT_VIP = "vip";

        public const string EVENT_COIN_GIFT = "coin_gift";

        public const string EVENT_SETTING = "setting";

        public const string EVENT_SKIP = "skip";

        public const string EVENT_PAUSE = "pause";

        public const string EVENT_RECORD_ON = "record_on";

        public const string EVENT_RECORD_OFF = "record_off";

        public const string EVENT_HINT = "hint";

        public const string EVENT_RETRY = "retry";

        public const string EVENT_BACK = "back";

        public const string EVENT_NEXT = "next";

        public const string EVENT_REWARD_BTN = "reward_btn";

        public const string EVENT_RATEUS = "rateus";

        public const string EVENT_WIN_CHALLENGE = "win_challenge";

        public const string EVENT_WIN_SUPER_BUNDLE = "win_super_bundle";

        public const string EVENT_MORE_SOLUTION = "more_solution";

        public const string EVENT_UPLOAD_VIDEO = "upload_video";

        //回看视频上传的时候在win页面
        public const string EVENT_PLAY_BACK = "play_back";

        public const string EVENT_WATCH_VIDEO = "watch_video";

        public const string EVENT_WIN_VIP_ENTRY = "win_vip_entry";

        public const string EVENT_CONTINUE_VIDEO = "continue_video";

        public const string EVENT_CONTINUE_NO_THXS = "continue_no_thxs";

        public const string EVENT_LEVEL = "level";

        public const string EVENT_PAUSE_PLAY = "pause_play";

        public const string EVENT_BACK_HOME = "back_home";

        public const string EVENT_RING_ON = "ring_on";

        public const string EVENT_RING_OFF = "ring_off";

        /// <summary>
        /// The identifier says only close, but the string carries a "pause_" prefix.
        /// </summary>
        public const string EVENT_CLOSE = "pause_close";

        public const string EVENT_BACK_CHALLENGE = "back_challenge";

        /// <summary>
        /// The string is spelled "earser"; only this text reaches callers, whatever the identifier
        /// says.
        /// </summary>
        public const string EVENT_ERASER = "earser";

        public const string EVENT_BACK_NORAML = "back_normal";

        //确认签订协议并登录
        public const string EVENT_YES = "yes";

        //取消签订协议并登录
        public const string EVENT_NO = "no";


		/// <summary>
		/// The three VIP events cover display, payment start and payment success in that order of
		/// naming.
		/// </summary>
		public const string EVENT_VIP_SHOW = "vip_show";
		public const string EVENT_VIP_PAY = "vip_pay";
		public const string EVENT_VIP_PAY_SUCCESS = "vip_pay_success";
    }
