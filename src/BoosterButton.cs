/*
 * Runs a timed boost that releases hearts at a fixed rate. A boost can be started by a free boost,
 * a rewarded video, the guide screen or an external "boost_speed" event. OnBoost sets the
 * countdown and the total heart count. Update then lowers the countdown each frame and fires
 * Reg.OnBoostTrigger with the hearts due since the last frame, releasing whatever is left when
 * time runs out. The video path needs three steps in order before the boost starts: the click flag
 * set in OnBoosterClicked, a reward event, then a close event.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Dispatch;
using SimpleJSON;

/// <summary>
/// 加速button
/// </summary>
public class BoosterButton : MonoBehaviour
{
    /// <summary>
    /// Only used for the text shown in coinText.
    /// </summary>
    const int BOOST_COINS = 200;
    // 倒數秒數
    const int COUNT_DOWN_SECONDS = 20;
    // 每秒多少cell數量
    const int COUNT_PER_SECOND = 30;
    // 每2秒才允許按一次boost
    const float CLICK_TIME_LIMIT = 2f;

    [SerializeField]
    Text boostText;

    [SerializeField]
    Text coinText;

    // 免費次數將會失去
    [SerializeField]
    GameObject upgradeMark;

    [SerializeField]
    Text upgradeText;

    [SerializeField]
    Text freeText;

    [SerializeField]
    Text speedText;

    [SerializeField]
    Image videoImage;

    /// <summary>
    /// True from OnBoost until the countdown in Update reaches zero; while it is true,
    /// OnBoosterClicked ignores clicks.
    /// </summary>
    bool isBoosting = false;

    // 是否為3X boost
    bool isSpeeding = false;

    // 從引導畫面來的
    bool isFromGuide = false;

    /// <summary>
    /// Seconds left in the current boost. Update lowers it by Time.deltaTime, so it follows scaled
    /// game time.
    /// </summary>
    float countDownTime = 0;

    // 最後一個被彈飛的heart
    int heartCount = 0;

    // 點擊的timeline
    float clickLastTime = 0f;

    /// <summary>
    /// Set when this button opened the boost video. The video events are ignored unless it is set,
    /// so a video opened elsewhere does not start a boost here.
    /// </summary>
    private bool isAdClick = false;
    /// <summary>
    /// Set by the reward event and checked on close; both flags are reset only after a rewarded
    /// close starts the boost.
    /// </summary>
    private bool isRewarded = false;

    void Start()
    {
        coinText.text = string.Format("{0}", BOOST_COINS);

        // 設定各種監聽者
        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("BoostVideoRewarded", OnVideoReward);
        Reg.EventDispatcher.AddEventListener<AppEvent>("BoostVideoLoaded", OnVideoLoaded);
        Reg.EventDispatcher.AddEventListener<AppEvent>("BoostVideoClosed", OnVideoClosed);
        Reg.EventDispatcher.AddEventListener<AppEvent<int>>("boost_speed", OnBoostEvent);
        // This instance also listens to OnBoostCountDownTrigger, which is how the guide path in
        // OnBoosterClicked starts its boost.
        Reg.OnBoostCountDownTrigger.AddListener(OnBoostCountDownStart);

        UpdateButton();
    }

    void OnDestroy()
    {
        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("BoostVideoRewarded", OnVideoReward);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("BoostVideoLoaded", OnVideoLoaded);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("BoostVideoClosed", OnVideoClosed);
        Reg.EventDispatcher.RemoveEventListener<AppEvent<int>>("boost_speed", OnBoostEvent);
        Reg.OnBoostCountDownTrigger.RemoveListener(OnBoostCountDownStart);
    }

    public void SetIsFromGuide(bool isFromGuide)
    {
        this.isFromGuide = isFromGuide;
    }

    public void OnBoostCountDownStart()
    {
        OnBoost(COUNT_DOWN_SECONDS);
    }

    /// <summary>
    /// Called from Start and every frame, so the free-boost badge follows CPlayerPrefs without
    /// needing an event. With free boosts left, the count and the free label are shown; otherwise
    /// the video icon is shown instead.
    /// </summary>
    void UpdateButton()
    {
        int freeBoostTimes = CPlayerPrefs.GetFreeBoostTimes();
        // 更新按鈕上的免費次數
        if (freeBoostTimes > 0)
        {
            upgradeMark.gameObject.SetActive(true);
            upgradeText.text = freeBoostTimes.ToString();
            freeText.gameObject.SetActive(true);
            videoImage.gameObject.SetActive(false);
        }
        else
        {
            upgradeMark.gameObject.SetActive(false);
            freeText.gameObject.SetActive(false);
            videoImage.gameObject.SetActive(true);
        }

        // Shows x10 while a "boost_speed" boost runs and x5 otherwise.
        speedText.text = string.Format("x{0}", (isSpeeding) ? 2 * 5 : 5);

    }

    public bool IsBoosting()
    {
        return isBoosting;
    }

    void Update()
    {
        UpdateButton();

        if (!isBoosting)
        {
            return;
        }

        countDownTime -= Time.deltaTime;

        // The hearts still owed are countDownTime * 30, truncated, and the drop since the last
        // frame is released. For a 20-second boost heartCount starts at 600; if one frame takes
        // countDownTime to 19.95, 598 are owed, so 2 hearts fire and heartCount becomes 598.
        if (countDownTime > 0)
        {
            // 依照倒數時間每秒固定彈30顆
            int currentHeartCount = (int)(countDownTime * COUNT_PER_SECOND);

            // Shows whole seconds rounded down, so 19.95 displays as "00:19".
            boostText.text = string.Format("00:{0:00}", (int)countDownTime);

            int blastCount = 1;

            // 假如小於1秒沒有彈到30顆，直接彈到正確的數目
            if (heartCount - currentHeartCount >= blastCount)
            {
                Reg.OnBoostTrigger.Invoke(heartCount - currentHeartCount);

                // 更新顆數
                heartCount = currentHeartCount;
            }
        }
        else
        {
            // Releases whatever the truncation left over, so a boost that runs to the end emits
            // time * 30 hearts in total, then resets the state for the next boost.
            countDownTime = 0;
            isBoosting = false;
            isSpeeding = false;
            boostText.text = "BOOST";

            // 把剩餘的心都讓他彈出去
            if (heartCount > 0)
            {
                Reg.OnBoostTrigger.Invoke(heartCount);
            }
            heartCount = 0;
        }
    }

    public void OnBoosterClicked()
    {
        if (isBoosting)
        {
            return;
        }

        // realtimeSinceStartup ignores the time scale. Because clickLastTime starts at 0, clicks
        // in the first 2 seconds after startup are also dropped.
        if (Time.realtimeSinceStartup - clickLastTime < CLICK_TIME_LIMIT)
        {
            return;
        }

        clickLastTime = Time.realtimeSinceStartup;

        // 從引導畫面來的話，直接加速
        if (isFromGuide)
        {
            // Starts the 20-second boost through the listener registered in Start, then closes the
            // guide dialog. A free boost is spent only if one is left, but the boost starts either
            // way.
            Reg.OnBoostCountDownTrigger.Invoke();
            Reg.OnGuideDialogClose.Invoke();
            if (CPlayerPrefs.GetFreeBoostTimes() > 0)
            {    // 用掉一個免費boost次數
                CPlayerPrefs.RemoveFreeBoostTimes();
                LoadAd();
            }
            return;
        }

        // 有免費boost次數：
        if (CPlayerPrefs.GetFreeBoostTimes() > 0)
        {
            // 開始加速
            OnBoost(COUNT_DOWN_SECONDS);
            // 用掉一個免費boost次數
            CPlayerPrefs.RemoveFreeBoostTimes();
            // LoadAd requests a boost video only when no free boosts remain after this one.
            LoadAd();
            return;
        }

        // 沒有免費boost次數：看影片
        if (AppHintRewardAd.Boost.IsLoadedWhenShow())
        {
            // The boost itself waits for OnVideoReward and then OnVideoClosed; isAdClick marks
            // that this button opened the video.
            AppHintRewardAd.Boost.ShowAd();
            isAdClick = true;
        }
        else
        {
            PlatformUtils.showToastNoAds();
        }
    }

    private void LoadAd()
    {
        if (CPlayerPrefs.GetFreeBoostTimes() <= 0)
        {
            AppHintRewardAd.Boost.LoadAd();
        }
    }

    private void LogBoostEvent()
    {
        // Sends each boost start to two analytics calls: a stage event carrying the coin volume,
        // and a Firebase event whose JSON holds the level name, upgrade levels, stage level and
        // coins, all as strings.
        PlatformUtils.ReportEvent("stage", "boost_btn", $"{GameRecord.CoinsVolume}");

        JSONObject json = new JSONObject();
        json.Add("level_name", GameRecord.GetLevelName(GameRecord.CurrentLevel));
        json.Add("item_upgrade_level", StickUpgradeManager.Instance.GetTotalItemUpgradeLevel().ToString());
        json.Add("stickman_upgrade_level", StickUpgradeManager.Instance.GetTotalStickmanUpgradeLevel().ToString());
        json.Add("stage_level", StickUpgradeManager.Instance.GetStageLevel().ToString());
        json.Add("coin_volume", GameRecord.CoinsVolume.ToString());
        FirebaseAnalyticsUtil.SendEvent("boost_btn", json.ToString());
    }

    /// <summary>
    /// Restarts the countdown even if a boost is already running, replacing the owed heart count.
    /// The first OnBoostTrigger carries 0, before any hearts are owed.
    /// </summary>
    private void OnBoost(int time)
    {
        LogBoostEvent();

        isBoosting = true;
        countDownTime = time;
        heartCount = time * COUNT_PER_SECOND;
        boostText.text = string.Format("00:{0:00}", (int)countDownTime);
        Reg.OnBoostTrigger.Invoke(0);
    }

    void OnBoostEvent(AppEvent<int> appEvent)
    {
        int time = appEvent.data;
        if (time > 0)
        {
            OnBoost(time);
            // Set after OnBoost so the speed label switches to x10; Update clears it when the
            // countdown ends. Only positive durations start a boost.
            isSpeeding = true;
        }
    }

    private void OnVideoReward(AppEvent<string> evt)
    {
        if (!isAdClick)
        {
            return;
        }
        isRewarded = true;

        UserStrategy.RecordVideoAdWatchTimes();
    }

    private void OnVideoLoaded(AppEvent evt)
    {
        if (!isAdClick)
        {
            return;
        }
    }

    private void OnVideoClosed(AppEvent evt)
    {
        if (!isAdClick)
        {
            return;
        }
        // 成功看完影片關閉
        if (isRewarded)
        {
            // A close counts only after a reward for this click; a close without a reward leaves
            // both flags as they were.
            OnBoost(COUNT_DOWN_SECONDS);
            isRewarded = false;
            isAdClick = false;
        }
    }
}
