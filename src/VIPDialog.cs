/*
 * Presents the VIP subscription offer, pausing the game while it is open and reporting its use to
 * analytics. Show wires the close and pay buttons, starts a scale-in tween and a looping shine
 * sweep, subscribes to the payment success and failure events and sets Time.timeScale to 0;
 * OnDestroy removes the event listeners, restores timeScale to 1 and kills the shine loop. Buying
 * asks PaymentController for the subscription, and a later payment success for the weekly card may
 * open the daily reward dialog before this one closes. Show, pay and pay success are each logged
 * through PlatformUtils and RecordFireBaseLog.
 */
using DG.Tweening;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds the source that opened the offer; every analytics call sends it, or an empty string when
/// there is no context.
/// </summary>
public class VIPDialogContext : DialogContext
{

    public VIPDialogContext(string source, string from = null) : base(from)
    {
        Source = source;
    }

    public string Source { get; protected set; }
}

public class VIPDialog : Dialog<VIPDialogContext>
{
    [SerializeField]
    private Text messageText;

    [SerializeField]
    private Button closeButton;
    [SerializeField]
    private Button payButton;

    [SerializeField]
    private GameObject flashShadow;
    [SerializeField]
    private Transform dialogContainer;

    [SerializeField]
    private ParticleSystem[] particleSystems;

    private Sequence tweener;
    private Sequence flashTweener;
    private float startFlashShadowX;
    /// <summary>
    /// Cleanup removes the button listeners only while this is true.
    /// </summary>
    private bool isInited;

    protected void OnDestroy()
    {
        Cleanup();

        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("payment_failed", OnPayFailure);

        // Undoes the pause set at the end of Show.
        Time.timeScale = 1;

        if (particleSystems != null && particleSystems.Length > 0)
        {
            foreach (ParticleSystem particleSystem in particleSystems)
            {
                if (particleSystem && particleSystem.gameObject.activeSelf)
                {
                    Destroy(particleSystem);
                }
            }
        }

        if (flashTweener != null)
        {
            flashTweener.Kill();
        }

    }


    private void Cleanup()
    {

        if (isInited)
        {
            isInited = false;
            closeButton.onClick.RemoveAllListeners();
            payButton.onClick.RemoveAllListeners();

        }
    }

    public override void Show()
    {
        base.Show();

        SetMessageText();
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        payButton.onClick.AddListener(OnPayButtonClicked);

        StartAnim();

        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
        Reg.EventDispatcher.AddEventListener<AppEvent>("payment_failed", OnPayFailure);

        PlatformUtils.ReportRealTimeEvent("vip", "show", dialogContext != null ? dialogContext.Source : string.Empty);
        RecordFireBaseLog("vip_show");


        // Pausing last keeps the tweens started above running, because SetUpdate(true) makes them
        // use unscaled time.
        Time.timeScale = 0;
    }

    private void SetMessageText()
    {
        messageText.text = "VIP Membership offers a weekly subscription, After buying this subscription, you will unlock following features: +500 coins, daily gift, one rare dress and remove pop-up ads. This is an Auto-renewable subscription. Payment is charged to Google account after confirmation. The subscription is renewed unless you turn it off 24h before the period ends. Your account will be charged for renewal as well. You can turn if off in you account settings. For more information. Check the links below: ";
    }

    private void StartAnim()
    {
        dialogContainer.localScale = Vector3.forward;

        // The sweep moves the shadow from its starting x to the mirrored -x; for a start of -300
        // it travels to 300.
        this.startFlashShadowX = flashShadow.transform.localPosition.x;


        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        tweener.SetUpdate(true);

        if (particleSystems != null && particleSystems.Length > 0)
        {
            foreach (ParticleSystem particleSystem in particleSystems)
            {
                particleSystem.gameObject.SetActive(true);
                particleSystem.Play();
            }
        }

        if (flashShadow)
        {
            flashTweener = DOTween.Sequence();

            // Each loop waits 1.5 seconds of unscaled time, then sweeps for 0.6 seconds;
            // SetLoops(-1) repeats it with the default restart, putting the shadow back at its
            // start each time, until OnDestroy kills it.
            flashTweener.AppendInterval(1.5f);
            flashTweener.Append(flashShadow.transform.DOLocalMoveX(-startFlashShadowX, 0.6f));
            flashTweener.SetLoops(-1);
            flashTweener.SetUpdate(true);


        }



    }

    public void OnPayButtonClicked()
    {
        SoundHelper.Button();
        // The pay button only starts the purchase; the outcome arrives later through the
        // payment_successed or payment_failed event.
        MonoSingleton<Controllers.PaymentController>.Instance.PaySubscription();
        PlatformUtils.ReportRealTimeEvent("vip", "pay", dialogContext != null ? dialogContext.Source : string.Empty);
        RecordFireBaseLog("vip_pay");
    }

    public void OnRestoreClicked()
    {
        SoundHelper.Button();
        MonoSingleton<Controllers.PaymentController>.Instance.RestorePurchases();
        PlatformUtils.ReportRealTimeEvent("vip", "restore", dialogContext != null ? dialogContext.Source : string.Empty);
    }

    public void OnCloseButtonClicked()
    {
        SoundHelper.Button();
        Close();
    }

    public void OnPaySuccess(AppEvent<string> appEvent)
    {
        // Only the week_card product is handled; any other payload leaves the dialog open.
        if (appEvent.data == "week_card")
        {

            // The reward dialog opens as a first reward of 500 coins only when UserStrategy allows
            // it, but the offer closes for every week_card success either way.
            if (UserStrategy.IsSubscriptionRewardCoinsEnabel())
            {
                DialogUtil.ShowDialogWithContext("VIPDailyRewardDialog", new VIPDailyRewardDialogContext(true, 500));
                PlatformUtils.ReportRealTimeEvent("vip", "pay_success", dialogContext != null ? dialogContext.Source : string.Empty);
                RecordFireBaseLog("vip_pay_success");
            }
            Close();

        }
    }

    public void OnPayFailure(AppEvent appEvent)
    {
        Debug.LogError("VIPDialog OnPayFailure ");
    }

    public void OpenPrivacy()
    {
        Application.OpenURL("http://www.studio-games.example/privacy.html");
    }

    /// <summary>
    /// Gathers the current level name, the retry and hint counts for its display level, the coin
    /// total, the video ad count and the VIP source into a JSON object and sends it as a Firebase
    /// event under eventName.
    /// </summary>
    private void RecordFireBaseLog(string eventName)
    {
        JSONObject jsonObject = new JSONObject();


        string levelName = GameRecord.GetLevelName(GameRecord.CurrentLevel);
        int displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
        int retryCount = UserBehaviour.Instance.GetRetryCount(displayLevel);
        int useHintCount = UserBehaviour.Instance.GetUseHintCount(displayLevel);
        int videoCount = UserStrategy.GetTotalVideoAdWatchTimes();


        jsonObject.Add("level_name", levelName);
        jsonObject.Add("retry_times", retryCount);
        jsonObject.Add("use_hint_count", useHintCount);
        jsonObject.Add("coin_volume", GameRecord.CoinsVolume);
        jsonObject.Add("video_ad_count", videoCount);
        jsonObject.Add("vip_source", dialogContext != null ? dialogContext.Source : string.Empty);

        FirebaseAnalyticsUtil.SendEvent(eventName, jsonObject.ToString());
    }


}
