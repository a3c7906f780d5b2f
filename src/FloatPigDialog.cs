/*
 * Runs a reward popup that offers either free coins or a video ad for multiplied coins or a speed
 * boost. Show picks the mode and reward type, sets which buttons, texts and images are visible,
 * and subscribes to boost video events, which OnDestroy unsubscribes. A video runs through
 * OnVideoClicked, then OnVideoReward setting isRewarded, then OnVideoClosed calling OnReward,
 * which grants only if the reward event arrived first. The coin grant paths start the coin
 * animation and close the dialog one second later.
 */
using DG.Tweening;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class FloatPigDialog : Dialog<FloatPigDialogContext>
{
    [SerializeField]
    private Image rewardImage;
    [SerializeField]
    private Image clockImage;
    [SerializeField]
    private Image videoCoinImage;
    [SerializeField]
    private Text coinRewardText;
    [SerializeField]
    private Text boostRewardText;
    [SerializeField]
    private Text coinText;
    [SerializeField]
    private Text videoText;
    [SerializeField]
    private RectTransform dialogContainer;
    [SerializeField]
    public Button watchVideoBtn;
    [SerializeField]
    public Button freeBtn;

    [SerializeField]
    public Button claimButton;

    [SerializeField]
    protected Image videoIconImage;
    [SerializeField]
    protected Image videoLoadingImage;
    [SerializeField]
    public Sprite coinImage;
    [SerializeField]
    public Sprite rocketImage;
    [SerializeField]
    public RectTransform videoTextRectTransform;

    /// <summary>
    /// Base coin reward; Show overwrites it with a random amount.
    /// </summary>
    int rewardCoin = 200;
    Sequence tweener;
    string levelInfo;
    bool isRewarded;
    bool isShowFreeFloatPig;
    /// <summary>
    /// Reward type: 0 is video coins, 1 a video speed boost, 2 larger free coins; it stays 0 in
    /// free mode.
    /// </summary>
    int rewardIndex;
    /// <summary>
    /// Coin multiplier for the video reward; Show sets it to 6 outside free mode, so 40 base coins
    /// pay 240.
    /// </summary>
    int multiple = 1;
    /// <summary>
    /// Resting y of the video label, captured in Show so the 10-unit shift in UpdateVideoButton
    /// never accumulates.
    /// </summary>
    float initPosY;
    /// <summary>
    /// Guards OnFreeClicked against repeat taps during the one-second delayed close.
    /// </summary>
    bool isClicked = false;



    public override void Show()
    {
        base.Show();
        // Scale starts at zero in x and y and pops to full size on unscaled time.
        dialogContainer.localScale = Vector3.forward;
        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        tweener.SetUpdate(isIndependentUpdate: true);
        isShowFreeFloatPig = UserStrategy.IsShowFreeFloatPig();
        // Integer Random.Range excludes the maximum, so base coins are 30 to 49.
        rewardCoin = Random.Range(30, 50);
        if (!isShowFreeFloatPig)
        {
            multiple = 6;
            if (dialogContext.IsDisableRandomBoost)
            {
                rewardIndex = 0;
            }
            else
            {
                rewardIndex = GetRewardIndex();
            }

            // Type 2 pays 150 to 199 coins and is claimed with the free button, without a video.
            if (rewardIndex == 2)
            {
                rewardCoin = Random.Range(150, 200);
            }
        }
        else
        {
            UserStrategy.RecordShowFreeFloatPigTime();
        }

        // Only paid type 0, which also shows the claim button and video coin image, gets the
        // taller 1200 panel.
        if (rewardIndex==1|| rewardIndex == 2 || isShowFreeFloatPig)
        {
            dialogContainer.sizeDelta = new Vector2(dialogContainer.sizeDelta.x,1100f);
        }
        else
        {
            dialogContainer.sizeDelta = new Vector2(dialogContainer.sizeDelta.x, 1200f);
        }

        freeBtn.gameObject.SetActive(isShowFreeFloatPig||rewardIndex==2);
        watchVideoBtn.gameObject.SetActive(!isShowFreeFloatPig && rewardIndex!=2);
        claimButton.gameObject.SetActive(!isShowFreeFloatPig && rewardIndex == 0);
        videoCoinImage.gameObject.SetActive(!isShowFreeFloatPig && rewardIndex == 0);
        // Alpha 0 hides the video label except for the boost offer, where it is fully opaque.
        SetTextColor(videoText, !isShowFreeFloatPig && rewardIndex == 1?1:0);
        boostRewardText.gameObject.SetActive(!isShowFreeFloatPig && rewardIndex == 1);
        coinRewardText.gameObject.SetActive(isShowFreeFloatPig || rewardIndex == 0 || rewardIndex ==2);
        clockImage.gameObject.SetActive(!isShowFreeFloatPig && rewardIndex == 1);
        coinText.text = rewardCoin.ToString();
        rewardImage.sprite = (!isShowFreeFloatPig&& rewardIndex == 1)?rocketImage:coinImage;
        rewardImage.SetNativeSize();
        initPosY = videoTextRectTransform.anchoredPosition.y;
        UpdateVideoButton();
        // Listeners added here are removed in OnDestroy.
        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("BoostVideoRewarded", OnVideoReward);
        Reg.EventDispatcher.AddEventListener<AppEvent>("BoostVideoLoaded", OnVideoLoaded);
        Reg.EventDispatcher.AddEventListener<AppEvent>("BoostVideoClosed", OnVideoClosed);
       
        levelInfo = GameRecord.GetLevelName(GameRecord.CurrentLevel);
        // Reports -1 for free mode, since rewardIndex then stays at its default 0.
        PlatformUtils.ReportEvent("float_pig", "show", isShowFreeFloatPig? "-1": rewardIndex.ToString());
        LogFirebaseEvent("float_pig_show");
    }

    /// <summary>
    /// Rolls 0 to 99: below 10 gives type 2 (10%), 10 to 54 gives type 1 (45%), and 55 to 99 gives
    /// type 0 (45%); a roll of 30 yields 1. It also assigns the field directly.
    /// </summary>
    private int GetRewardIndex()
    {
        int value = Random.Range(0, 100);
        if (value<10)
        {
            rewardIndex = 2;
        }
        else if (value < 55)
        {
            rewardIndex = 1;
        }
        else
        {
            rewardIndex = 0;
        }
        return rewardIndex;

    }


    /// <summary>
    /// Enables the video button only when the boost ad reports loaded, and otherwise shows the
    /// loading icon in place of the video icon and lowers the label by 10 units.
    /// </summary>
    private void UpdateVideoButton()
    {
        bool isLoaded = AppHintRewardAd.Boost.IsLoadedWhenShow();
        watchVideoBtn.interactable = isLoaded;
        videoIconImage.gameObject.SetActive(isLoaded);
        videoLoadingImage.gameObject.SetActive(!isLoaded);
        if (!isLoaded)
        {
            videoTextRectTransform.anchoredPosition = new Vector2(videoTextRectTransform.anchoredPosition.x, initPosY - 10f);

        }
        else
        {
            videoTextRectTransform.anchoredPosition = new Vector2(videoTextRectTransform.anchoredPosition.x, initPosY);

        }
    }

    /// <summary>
    /// Callers pass 0 or 1; only alpha changes and RGB is kept.
    /// </summary>
    private void SetTextColor(Text text, int alpha)
    {
        Color textColor = text.color;
        textColor.a = alpha;
        text.color = textColor;
    }

    private void LogFirebaseEvent(string eventName)
    {
        JSONObject data = new JSONObject();
        data.Add("level_name", levelInfo);
        data.Add("coin_volume", GameRecord.CoinsVolume);
        // reward_type uses -1 for free mode, matching the ReportEvent convention.
        data.Add("reward_type", isShowFreeFloatPig ? -1 : rewardIndex);
        FirebaseAnalyticsUtil.SendEvent(eventName, data.ToString());
    }


    public void OnCloseClicked()
    {
        // The boost offer grants nothing on close; every other case, including free mode, grants
        // the base coins without the multiplier.
        if (rewardIndex !=1)
        {
            AddCoinsAnimation.AddCoins(rewardCoin, rewardImage.transform.position, true);
        }
        Close();
    }



    void OnDestroy()
    {
        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("BoostVideoRewarded", OnVideoReward);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("BoostVideoLoaded", OnVideoLoaded);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("BoostVideoClosed", OnVideoClosed);
    }

    public void OnVideoClicked()
    {
       
        AppHintRewardAd.Boost.ShowAd();
        CPlayerPrefs.RecordFloatPigShowTime();
        PlatformUtils.ReportEvent("float_pig", "click", rewardIndex.ToString());
        LogFirebaseEvent("float_pig_click");
    }

    void OnVideoLoaded(AppEvent evt)
    {
        // Refreshes only while the watch button is shown, that is for paid types 0 and 1.
        if (watchVideoBtn.gameObject.activeSelf)
        {
            UpdateVideoButton();
        }
    }


    void OnVideoReward(AppEvent<string> evt)
    {
        // Only marks the reward; the grant waits for the closed event.
        isRewarded = true;
        UserStrategy.RecordVideoAdWatchTimes(); 
    }

    void OnVideoClosed(AppEvent evt)
    {
        // OnReward closes the dialog whether or not the reward event arrived.
        OnReward();
        CPlayerPrefs.RecordFloatPigShowTime();
    }


    public void OnFreeClicked()
    {
        if (isClicked)
        {
            return;
        }
        isClicked = true;
        // The free path grants the base amount without the multiplier, then closes one second
        // later.
        AddCoinsAnimation.AddCoins(rewardCoin, rewardImage.transform.position, 3);
        Timer.Schedule(1f, () =>
        {
            Close();
        }, this);
        PlatformUtils.ReportEvent("float_pig", "click", isShowFreeFloatPig ? "-1" : rewardIndex.ToString());
        LogFirebaseEvent("float_pig_click");
    }

    void OnReward()
    {
        bool needDelayClose = false;
        // Without a reward event the dialog closes at once with no grant; the flag is cleared
        // below so a repeated close event cannot grant twice.
        if (isRewarded)
        {
            if (rewardIndex == 1)
            {
                // The boost type dispatches boost_speed with value 30 and closes immediately.
                Reg.EventDispatcher.DispatchEventWith<int>("boost_speed", 30);
            }
            else
            {
                // Pays base times multiple, so 45 base coins give 270, and defers the close by one
                // second.
                AddCoinsAnimation.AddCoins(rewardCoin * multiple, rewardImage.transform.position, 3);
                needDelayClose = true;
            }
            isRewarded = false;
        }
        if (needDelayClose)
        {
            Timer.Schedule(1f, () =>
            {
                Close();
            }, this);
        }
        else
        {
            Close();
        }
    }

}
