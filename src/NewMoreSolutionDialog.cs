/*
 * Offers a continue choice with an 8-second countdown, a 200-coin purchase, a rewarded video and a
 * skip, then hands off to the win page. Update drains the countdown image and, when time runs out,
 * continues without the game-center option. isCancled halts the countdown, and Style decides how:
 * style 1 never counts down, and style 0 stops once the ad is shown. Buying with too few coins
 * halts the countdown and opens the shop, and the shop-closed event restores the style's setting
 * and refills the timer. Every exit goes through CloseAndContinue, which sets the game-center flag
 * on the shared win context and opens WinPageDialog with it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Style selects countdown behaviour: 1 disables it, 0 stops it when the ad is shown, and any other
/// value lets it keep running through an ad.
/// </summary>
public class NewMoreSolutionDialogContext : DialogContext {
    public NewMoreSolutionDialogContext(int level, int starCount, int style, WinPageDialogContext winContext, string from = null) : base(from) {

        this.Level = level;
        this.StarCount = starCount;
        this.WinContext = winContext;
        this.Style = style;
    }

    public int Level { get; private set; }
    public int StarCount { get; private set; }
    public WinPageDialogContext WinContext { get; private set; }

    public int Style { get; private set; }
}

public class NewMoreSolutionDialog : Dialog<NewMoreSolutionDialogContext> {

    [SerializeField] private Text levelText;
    [SerializeField] private StarArea starArea;
    [SerializeField] private Image countDownImage;
    [SerializeField] private Button videoButton;
    [SerializeField] private Image videoReadyImage;
    [SerializeField] private Image videoLoadingImage;
    [SerializeField] private RectTransform panelArea;

    [SerializeField] protected RectTransform normalContainer;
    [SerializeField] protected RectTransform buttonAreaContainer;
    [SerializeField] public Button continueBtn;

    /// <summary>
    /// countDownTime is the remaining time and starts at this 8-second maximum; the fill is the
    /// remaining time divided by this value.
    /// </summary>
    private const float MaxCountDownTime = 8f;
    private float countDownTime = MaxCountDownTime;

    private bool isRewarded;
    /// <summary>
    /// When true, Update skips the countdown. CloseAndContinue sets it so the timer cannot trigger
    /// a second close.
    /// </summary>
    private bool isCancled;

    private const int COST_COINS = 200;
    private Sequence sequence;

    public override void Show() {
        base.Show();

        var levelStr = LocalizedText.Text("level");

        this.levelText.text = levelStr + " " + GameRecord.GetDisplayLevel(this.dialogContext.Level);

        this.starArea.gameObject.SetActive(this.dialogContext.StarCount > 0);
        this.starArea.SetStarCount(this.dialogContext.StarCount, null, false);

        // 处理监听
        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("hintVideoRewarded", OnHintVideoReward);
        Reg.EventDispatcher.AddEventListener<AppEvent>("hintVideoLoaded", OnHintVideoLoaded);
        Reg.EventDispatcher.AddEventListener<AppEvent>("hintVideoClosed", OnHintVideoClosed);
        Reg.EventDispatcher.AddEventListener<AppEvent>("shop_dialog_closed", OnShopDialogClosed);

        // 获取一次视频广告状态
        UpdateVideoState(AppHintRewardAd.Hint.IsLoadedWhenShow());

        this.PlayShowAnimation();

        // Style 1 starts with the countdown halted and never drains it; other styles start
        // counting on the next frame.
        isCancled = dialogContext.Style == 1;

        PlatformUtils.ReportRealTimeEvent("continue", "style_" + dialogContext.Style, "show");
    }

    private void OnDestroy() {
        // 取消监听
        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("hintVideoRewarded", OnHintVideoReward);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("hintVideoLoaded", OnHintVideoLoaded);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("hintVideoClosed", OnHintVideoClosed);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("shop_dialog_closed", OnShopDialogClosed);

        StopVideoButtonAnim(videoButton);
    }

    private void Update() {
        if(this.isCancled) {
            return;
        }

        this.countDownTime -= Time.deltaTime;

        // Example: after 2 s countDownTime is 6, giving a fill of 6/8 = 0.75. Once it reaches 0 or
        // below, the image is emptied and the dialog continues without the game-center option.
        var fillAmount = countDownTime / MaxCountDownTime;

        if(fillAmount > 0) {
            this.countDownImage.fillAmount = fillAmount;
        } else {
            this.countDownImage.fillAmount = 0;

            this.CloseAndContinue(false);
        }
    }

    public override bool Closable() {
        // 此弹层无法点按X按钮关闭
        return false;
    }

    #region Buttons实现

    public void OnVideoButtonClicked() {
        // 展示广告
        this.ShowHintAd();

        UserBehaviorUtil.TrackUserBehavior("continue", "continue_video", true);

    }

    public void OnSkipButtonClicked() {
        // 直接继续
        this.CloseAndContinue(false);

        UserBehaviorUtil.TrackUserBehavior("continue", "continue_no_thxs", true);
    }

    #endregion


    /// <summary>
    /// 展现弹层动画
    /// </summary>
    private void PlayShowAnimation() {
        //为背景添加渐变效果
        Image mask = this.panelArea.GetComponent<Image>();
        UnityUtil.SetAlpha(mask, 0);

        mask.DOFade(0.8f, 0.3f);

        // Records the resting positions before moving the panels 800 units away instantly, the top
        // one up and the buttons down, so the 0.4 s tweens can slide them back to where they were.
        Vector2 normalPos = normalContainer.anchoredPosition;
        Vector2 buttonAreaPos = buttonAreaContainer.anchoredPosition;

        normalContainer.DOAnchorPosY(normalPos.y + 800, 0);
        buttonAreaContainer.DOAnchorPosY(buttonAreaPos.y - 800, 0);

        // The three buttons start hidden at scale 0 and grow back with staggered delays: the
        // countdown after 0.25 s, continue after 1 s, and the video button at once, with its
        // looping pulse starting when that grow finishes.
        countDownImage.transform.localScale = Vector3.zero;
        videoButton.transform.localScale = Vector3.zero;
        continueBtn.transform.localScale = Vector3.zero;

        normalContainer.DOAnchorPosY(normalPos.y, 0.4f).SetEase(Ease.OutBack);
        buttonAreaContainer.DOAnchorPosY(buttonAreaPos.y, 0.4f);

        countDownImage.transform.DOScale(Vector3.one, 0.35f).SetEase(Ease.OutBack).SetDelay(0.25f);
        continueBtn.transform.DOScale(Vector3.one, 0.3f).SetDelay(1f);

        videoButton.transform.DOScale(Vector3.one, 0.3f).OnComplete(() => {
            PlayVideoButtonAnim(videoButton);
        });

    }

    void PlayVideoButtonAnim(Button button) {
        button.gameObject.transform.localScale = Vector3.one;


        this.sequence = DOTween.Sequence();

        this.sequence.AppendInterval(0.8f);
        this.sequence.Append(button.gameObject.transform.DOScale(1.1f, 0.2f));
        this.sequence.Append(button.gameObject.transform.DOScale(1.0f, 0.2f));
        this.sequence.AppendInterval(0.1f);
        this.sequence.Append(button.gameObject.transform.DOScale(1.1f, 0.2f));
        this.sequence.Append(button.gameObject.transform.DOScale(1.0f, 0.2f));
        this.sequence.AppendInterval(0.1f);
        this.sequence.SetLoops(-1);
    }

    /// <summary>
    /// 关闭UI并且继续游戏
    /// </summary>
    /// <param name="showGameCenter">If set to <c>true</c> show game center.</param>
    private void CloseAndContinue(bool showGameCenter) {
        // Set before Close so that a frame running between now and destruction cannot reach the
        // time-out branch again.
        isCancled = true;

        this.Close();
        this.dialogContext.WinContext.ShowGameCenter = showGameCenter;
        DialogUtil.ShowDialogWithContext<WinPageDialogContext>("WinPageDialog", dialogContext.WinContext);
    }

    /// <summary>
    /// 展示广告
    /// </summary>
    private void ShowHintAd() {
        if(AppHintRewardAd.Hint.IsLoadedWhenShow()) {
            AppHintRewardAd.Hint.ShowAd();
            // In style 0 a shown ad stops the countdown and empties the image, so the timer cannot
            // close the dialog under the ad.
            if(dialogContext.Style == 0) {
                isCancled = true;
                countDownImage.fillAmount = 0;
            }

            PlatformUtils.ReportRealTimeEvent("continue", "style_" + dialogContext.Style, "video_click");
        } else {
            AppHintRewardAd.Hint.LoadAd();
            // 显示Android弹层toast
            PlatformUtils.showToastNoAds();
        }
    }

    /// <summary>
    /// 点击使用币购买
    /// </summary>
    public void OnUseCoinButtonClicked() {
        // With 200 or more coins, the continue is recorded and paid for, the pulse is stopped, and
        // play continues with the game-center option. Otherwise the countdown is halted while the
        // shop is open.
        if(GameRecord.CoinsVolume >= COST_COINS) {
            ChallengeInfos.Instance.RecordContinueCount();

            GameRecord.CostCoins(COST_COINS);

            StopVideoButtonAnim(videoButton);

            this.CloseAndContinue(true);
        } else {
            isCancled = true;
            DialogUtil.ShowDialog("ShopDialog");
        }
    }

    public void OnShopDialogClosed(AppEvent eve) {
        // Restores the style's countdown setting and refills the timer to the full 8 s whenever
        // any time had been spent, so the player gets a fresh countdown after shopping.
        isCancled = dialogContext.Style == 1;

        if(countDownTime < MaxCountDownTime) {
            // 恢复倒计时
            countDownTime = MaxCountDownTime;
        }
    }

    /// <summary>
    /// 关闭按钮动画
    /// </summary>
    /// <param name="buttonObject">Button object.</param>
    private void StopVideoButtonAnim(Button buttonObject) {
        if(this.sequence != null)
            this.sequence.Kill();
    }

    /// <summary>
    ///更新视频状态
    /// </summary>
    private void UpdateVideoState(bool isLoaded) {
        // 只有可播放的时候才可以点击。
        this.videoButton.interactable = isLoaded;

        // 如果没有播放成功，则激活动态图标。
        this.videoLoadingImage.gameObject.SetActive(!isLoaded);

        // 如果播放成功，则激活不动图标。
        this.videoReadyImage.gameObject.SetActive(isLoaded);
    }

    /// <summary>
    /// 激励视频已经播放结束
    /// </summary>
    /// <param name="evt">Evt.</param>
    private void OnHintVideoReward(AppEvent<string> evt) {
        // Only marks the reward; the closed event decides how to continue.
        this.isRewarded = true;
    }

    /// <summary>
    /// 激励广告加载完成
    /// </summary>
    /// <param name="evt">Evt.</param>
    private void OnHintVideoLoaded(AppEvent evt) {
        // 更新广告显示状态
        this.UpdateVideoState(true);
    }

    /// <summary>
    /// 激励视频已经关闭，可以用于奖励。
    /// </summary>
    /// <param name="evt">Evt.</param>
    private void OnHintVideoClosed(AppEvent evt) {
        // 默认看见该页面就不免费
        var showGameCenter = false;
        // 如果已经完成状态
        if(this.isRewarded) {
            // 还原状态
            this.isRewarded = false;

            // A finished video continues with the game-center option and hides the video button.
            // Otherwise the button is disabled, and the dialog still continues, without the
            // option.
            showGameCenter = true;

            // 关闭并继续下一步
            this.videoButton.gameObject.SetActive(false);
        } else {
            // 未完成广告观看或者是广告关闭
            isCancled = false;
            this.videoButton.interactable = false;
        }
        this.CloseAndContinue(showGameCenter);

    }
}
