/*
 * Offers a player who finished a level the choice to watch a rewarded hint video or skip, then
 * hands off to the win page. Show fills in the level label and stars, subscribes to the ad's
 * rewarded, loaded and closed events, and sets the video button from the ad's current readiness.
 * The rewarded event only raises a flag, and the closed event reads that flag to set the
 * game-center option on the shared win context. Both paths end in CloseAndContinue, which opens
 * WinPageDialog with that same context object, while OnDestroy removes the listeners and stops the
 * button pulse.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Holds the level, the star count and the win-page context, which is passed on unchanged except
/// for its game-center flag.
/// </summary>
public class MoreSolutionDialog2Context : DialogContext {
    public MoreSolutionDialog2Context(int level, int starCount, WinPageDialogContext winContext, string from = null) : base(from) {

        this.Level = level;
        this.StarCount = starCount;
        this.WinContext = winContext;

    }

    public int Level { get; private set; }
    public int StarCount { get; private set; }
    public WinPageDialogContext WinContext { get; private set; }
}

public class MoreSolutionDialog2 : Dialog<MoreSolutionDialog2Context> {

    [SerializeField] private Text levelText;
    [SerializeField] private StarArea starArea;
    [SerializeField] private Button videoButton;
    [SerializeField] private Image videoReadyImage;
    [SerializeField] private Image videoLoadingImage;
    [SerializeField] private RectTransform panelArea;

    [SerializeField] protected RectTransform normalContainer;
    [SerializeField] protected RectTransform buttonAreaContainer;
    [SerializeField] public Button continueBtn;

    private bool isRewarded;
    private Sequence sequence;

    public override void Show() {
        base.Show();

        string text = LocalizedText.Text("level") + " " + GameRecord.GetDisplayLevel(this.dialogContext.Level);

        this.levelText.text = text.ToUpper();

        // Hides the star area when StarCount is 0 or negative, though the count is still passed to
        // it.
        this.starArea.gameObject.SetActive(this.dialogContext.StarCount > 0);
        this.starArea.SetStarCount(this.dialogContext.StarCount, null, false);

        // 处理监听
        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("hintVideoRewarded", OnHintVideoReward);
        Reg.EventDispatcher.AddEventListener<AppEvent>("hintVideoLoaded", OnHintVideoLoaded);
        Reg.EventDispatcher.AddEventListener<AppEvent>("hintVideoClosed", OnHintVideoClosed);

        // 获取一次视频广告状态
        UpdateVideoState(AppHintRewardAd.Hint.IsLoadedWhenShow());

        this.PlayShowAnimation();
    }

    private void OnDestroy() {
        // 关闭动画
        this.StopVideoButtonAnim();

        // 取消监听
        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("hintVideoRewarded", OnHintVideoReward);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("hintVideoLoaded", OnHintVideoLoaded);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("hintVideoClosed", OnHintVideoClosed);
    }

    public override bool Closable() {
        // 此弹层无法点按X按钮关闭
        return false;
    }

    #region 按钮点击 实现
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
        // Starts the mask fully transparent so the fade rises from 0 to 0.7 alpha over 0.3
        // seconds.
        UnityUtil.SetAlpha(mask, 0);

        mask.DOFade(0.7f, 0.3f);
    }

    /// <summary>
    /// 播放按钮动画
    /// </summary>
    /// <param name="button"></param>
    private void PlayVideoButtonAnim(Button button) {
        // Resets the scale so each pulse starts from 1. One loop is 0.8 s idle, then two 0.4 s
        // pulses to 1.1 and back with 0.1 s gaps, 1.8 s in all, repeated until the sequence is
        // killed.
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
    /// 展示广告
    /// </summary>
    private void ShowHintAd() {
        // If the ad is not ready the dialog stays open: a load is started and a toast is shown,
        // and the button is enabled later by the loaded event.
        if(AppHintRewardAd.Hint.IsLoadedWhenShow()) {
            AppHintRewardAd.Hint.ShowAd();
        } else {
            // 开始加载
            AppHintRewardAd.Hint.LoadAd();
            // 显示Android弹层toast
            PlatformUtils.showToastNoAds();
        }
    }

    /// <summary>
    /// 关闭按钮动画
    /// </summary>
    private void StopVideoButtonAnim() {
        // Guards the case where the pulse sequence was never created.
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
        // Only marks the reward; closing waits for the closed event, which checks this flag.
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
        // 默认就不免费
        var showGameCenter = false;
        // 如果已经完成状态
        if(this.isRewarded) {
            // 还原状态
            this.isRewarded = false;

            // A completed video continues with the game-center option on, and an unfinished one
            // continues with it off, so the dialog closes either way.
            showGameCenter = true;

            // 关闭并继续下一步
            this.videoButton.gameObject.SetActive(false);
        } else {
            // 未完成广告观看或者是广告关闭
            this.videoButton.interactable = false;
        }

        this.CloseAndContinue(showGameCenter);
    }

    /// <summary>
    /// 关闭UI并且继续游戏
    /// </summary>
    /// <param name="showGameCenter">If set to <c>true</c> show game center.</param>
    private void CloseAndContinue(bool showGameCenter) {
        // The flag is written to the context after closing, and that same context object is handed
        // to WinPageDialog, so the win page sees the value set here.
        this.Close();
        this.dialogContext.WinContext.ShowGameCenter = showGameCenter;
        DialogUtil.ShowDialogWithContext<WinPageDialogContext>("WinPageDialog", dialogContext.WinContext);
    }
}
