/*
 * Shows a pop-up, with the game paused, that offers a free coin gift on a cooldown and a coin
 * bonus for watching a rewarded video. Show starts a scale-in tween on unscaled time, sets
 * timeScale to 0, rolls the free amount and subscribes to the three free-coins video events.
 * Update then refreshes the free-coin button every frame so its cooldown clock keeps counting. A
 * video pays only when the rewarded event has set isRewarded before the closed event arrives.
 * Close and OnDestroy both restore timeScale, and OnDestroy removes the listeners that Show added.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FreeCoinsGiftDialog : Dialog
{
    [SerializeField] private Transform dialogContainer;
    [SerializeField] private Transform coinText;

    [SerializeField] private Image freeCoinImage;
    [SerializeField] private Text clockText;
    [SerializeField] private Text freeCoinText;
    [SerializeField] private Image videoCoinImage;
    [SerializeField] private Image videoLoadingImage;
    [SerializeField] private Image videoIconImage;
    [SerializeField] private Button freeCoinBtn;
    [SerializeField] private Button videoCoinBtn;

    private bool hasReward;
    private bool shownWatchADLoading;
    private bool isShowRewardAnim;
    private bool isRewarded;
    private bool isClickVideoBtn;
    /// <summary>
    /// Scale-in animation started in Show and killed in Close.
    /// </summary>
    private Sequence tweener;

    /// <summary>
    /// Static so other code can tell whether this dialog is open: Show clears it and Close sets it.
    /// </summary>
    public static bool isClosed;
    protected float duration = 0.45f;
    private int freeCoins = 20;
    /// <summary>
    /// Fixed payout for each watched video, separate from the random free amount.
    /// </summary>
    private int rewardCoins = 200;

    /// <summary>
    /// Close already restores timeScale and clears this flag, so OnDestroy resumes the game only
    /// when the object is destroyed without going through Close.
    /// </summary>
    private bool resumeGameOnDestroy = true;

    private bool noRemindAgain = true;

    public override void Show()
    {
        base.Show();
        // The integer overload of Random.Range excludes its upper bound, so the free gift is 20 to
        // 49 coins, rolled again on each Show.
        freeCoins = UnityEngine.Random.Range(20, 50);
        // A scale of (0,0,1) collapses the container in x and y, so the tween grows it from
        // nothing to full size.
        dialogContainer.localScale = Vector3.forward;
        coinText.localScale = Vector3.forward;
        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        tweener.Join(coinText.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        // Runs the sequence on unscaled time. Without this it would not move, because timeScale is
        // set to 0 on the next line.
        tweener.SetUpdate(true);
        Time.timeScale = 0f;
        isClosed = false;
        UpdateVideoCoinButton();
        UpdateFreeCoinButton();
        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("FCVideoRewarded", OnVideoReward);
        Reg.EventDispatcher.AddEventListener<AppEvent>("FCVideoLoaded", OnVideoLoaded);
        Reg.EventDispatcher.AddEventListener<AppEvent>("FCVideoClosed", OnVideoClosed);
    }

    private void Update()
    {
        UpdateFreeCoinButton();
    }

    private void OnDestroy()
    {
        if (resumeGameOnDestroy)
        {
            Time.timeScale = 1f;
        }

        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("FCVideoRewarded", OnVideoReward);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("FCVideoLoaded", OnVideoLoaded);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("FCVideoClosed", OnVideoClosed);
    }

    public void OnBackClicked()
    {
        Close();
    }

    public void OnBuyCoinsClick()
    {
        DialogUtil.ShowDialog("ShopDialog");
        Close();
    }

    public void OnFreeCoinsClicked()
    {
        AddCoinsAnimation.AddCoins(freeCoins, freeCoinImage.transform.position, true);
        // Starting the cooldown makes the refresh below switch the button to its disabled clock
        // state, so the gift can't be claimed twice.
        CPlayerPrefs.AddFreeCoinsEndTime();
        UpdateFreeCoinButton();

        PlatformUtils.ReportRealTimeEvent("bonus", "free_coins_click", string.Empty);
    }

    private void UpdateFreeCoinButton()
    {
        if (CPlayerPrefs.IsInFreeCoinsTime())
        {
            freeCoinBtn.interactable = false;
            freeCoinImage.gameObject.SetActive(false);
            clockText.gameObject.SetActive(true);
            clockText.text = CPlayerPrefs.GetFreeCoinsTimeLeft();
        }
        else
        {
            freeCoinBtn.interactable = true;
            freeCoinText.text = string.Format("+{0}", freeCoins.ToString());
            freeCoinImage.gameObject.SetActive(true);
            clockText.gameObject.SetActive(false);
        }
    }

    private void UpdateVideoCoinButton()
    {
        bool loadedSuccessFul = AppHintRewardAd.FreeCoins.IsLoadedWhenShow();
        videoCoinBtn.interactable = loadedSuccessFul;
        videoIconImage.gameObject.SetActive(loadedSuccessFul);
        videoLoadingImage.gameObject.SetActive(!loadedSuccessFul);
    }

    public void OnCloseClicked()
    {
        Close();
    }

    public void OnVideoClicked()
    {
        AppHintRewardAd.FreeCoins.ShowAd();
        PlatformUtils.ReportRealTimeEvent("bonus", "video_click", string.Empty);
    }

    private void OnVideoClosed(AppEvent evt)
    {
        // Coins are paid only if the rewarded event came first, so a video closed without a reward
        // pays nothing. The flag is cleared so a later close does not pay again.
        if (isRewarded)
        {
            isRewarded = false;
            AddCoinsAnimation.AddCoins(rewardCoins, videoCoinImage.rectTransform.position, true);
        }
        // Refreshes the button from the ad's loaded state after playback ends.
        UpdateVideoCoinButton();
    }

    private void OnVideoReward(AppEvent<string> evt)
    {
        isRewarded = true;
    }

    private void OnVideoLoaded(AppEvent evt)
    {
        UpdateVideoCoinButton();
    }
    
    public override void Close()
    {
        tweener.Kill();
        tweener = null;
        isClosed = true;
        Time.timeScale = 1f;
        resumeGameOnDestroy = false;
        base.Close();
    }
}
