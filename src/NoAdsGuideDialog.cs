/*
 * Pauses the game to promote ad removal and a VIP subscription, with a pop-in and a looping shine
 * across the background. Show sizes the panel for whether the VIP offer is hidden, starts both
 * tweens on unscaled time, and subscribes to payment success. The buttons only start purchases
 * through the payment controller, and OnPaySuccess closes the dialog for the products it
 * recognises. Close restores the time scale and marks it done so OnDestroy skips that step, while
 * OnDestroy stops the shine and drops the listener.
 */
using UnityEngine;
using DG.Tweening;
using Controllers;

public class NoAdsGuideDialog : Dialog
{
    [SerializeField] private Transform dialogContainer;
    [SerializeField] private GameObject flashShadow;
    [SerializeField] private RectTransform bgRectTransform;
    [SerializeField] private RectTransform containerRectTransform;
    [SerializeField] private GameObject vipContainer;

    private Sequence tweener;
    private Sequence flashTweener;

    private float startFlashShadowX;

    private bool resumeGameOnDestroy = true;

    // 提示框是否提醒
    bool noRemindAgain = true;

    public override void Show()
    {
        base.Show();
        // A scale of (0, 0, 1) hides the panel on x and y so it can grow to full size.
        this.dialogContainer.localScale = Vector3.forward;

        // 记录原来闪亮背景的位置
        this.startFlashShadowX = this.flashShadow.transform.localPosition.x;

        tweener = DOTween.Sequence();
        tweener.Append(this.dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        tweener.SetUpdate(true);

        // With the VIP block hidden, the panel shrinks to a height of 650 with a 602 background;
        // otherwise it is 1350 with a 1302 background, so the background is 48 units shorter in
        // both cases.
        if (ConfigController.IsVIPFuncHide())
        {
            this.containerRectTransform.sizeDelta = new Vector2(this.containerRectTransform.sizeDelta.x, 650f);
            this.bgRectTransform.sizeDelta = new Vector2(this.bgRectTransform.sizeDelta.x, 602f);
            this.vipContainer.gameObject.SetActive(false);

        }
        else
        {
            this.containerRectTransform.sizeDelta = new Vector2(this.containerRectTransform.sizeDelta.x, 1350f);
            this.bgRectTransform.sizeDelta = new Vector2(this.bgRectTransform.sizeDelta.x, 1302f);
            this.vipContainer.gameObject.SetActive(true);
        }

        // 增加背景闪亮动效
        if (this.flashShadow)
        {
            flashTweener = DOTween.Sequence();

            // 闪亮 + 间隔
            flashTweener.AppendInterval(1.5f);
            // Each loop waits 1.5 s, then slides the shine to the mirror of its starting x over
            // 0.6 s. Loops restart from the start position, and unscaled time keeps the shine
            // moving while the game is paused.
            flashTweener.Append(this.flashShadow.transform.DOLocalMoveX(-this.startFlashShadowX, 0.6f));
            
            flashTweener.SetLoops(-1);
            flashTweener.SetUpdate(true);
        }
        // 游戏暂停
        Time.timeScale = 0;

        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
        PlatformUtils.ReportRealTimeEvent("no_ads", "guide_dialog", "show");
    }

    private void OnDestroy()
    {
        if (resumeGameOnDestroy)
        {
            // 游戏恢复
            Time.timeScale = 1;
        }

        if (this.flashTweener != null)
        {
            this.flashTweener.Kill();
        }

        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
    }

    public void OnCloseClicked()
    {
        Close();
    }

    public void OnPayVIPClick()
    {
        MonoSingleton<PaymentController>.Instance.PaySubscription();
        PlatformUtils.ReportRealTimeEvent("no_ads", "pay", "vip");
    }

    public void OnPayNoAdsButtonClick()
    {
        MonoSingleton<PaymentController>.Instance.PayNoAds();
        PlatformUtils.ReportRealTimeEvent("no_ads", "pay", "no_ads");
    }

    public void OnPaySuccess(AppEvent<string> appEvent)
    {
        string paySuccessProductId = appEvent.data;
        // The week card also opens a 500-coin daily reward dialog, records the reward time and
        // unlocks the VIP stickman. Any product id not listed leaves the dialog open.
        if (paySuccessProductId == "week_card")
        {
            Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
            Close();
            DialogUtil.ShowDialogWithContext<DailyRewardCoinsDialogContext>("DailyRewardCoinsDialog", new DailyRewardCoinsDialogContext(500, null));
            UserStrategy.RecordVIPRewardCoinssGotTime();
            StickUpgradeManager.Instance.UnlockVIPStickman();
            PlatformUtils.ReportRealTimeEvent("no_ads", "pay_success", "vip");
        }
        else if (paySuccessProductId == "no_ads" || paySuccessProductId == "remove_ads_discount")
        {
            Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("payment_successed", OnPaySuccess);
            Close();
            PlatformUtils.ReportRealTimeEvent("no_ads", "pay_success", "no_ads");
        }
    }

    public override void Close()
    {
        tweener.Kill(false);
        tweener = null;

        // 游戏恢复
        Time.timeScale = 1;

        resumeGameOnDestroy = false;
        base.Close();
    }
}
