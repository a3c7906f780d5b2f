/*
 * Runs a welcome-back dialog that offers hearts for time spent away from the game. The static
 * ShowDialog decides whether to schedule the dialog, using GetWelcomeBackRewardHearts and a saved
 * last-show time. Show then pauses the game and scales the panel in. The player either claims the
 * base amount or watches a rewarded video, and the shared isRewarded flag lets only one of these
 * paths grant hearts. Event listeners added in Show are removed in OnDestroy, which also restores
 * the time scale.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WelcomeBackStageDialog : Dialog<WelcomeBackStageDialogContext>
{
    [SerializeField]
    protected RectTransform dialogContainer;

    [SerializeField]
    private Button watchADButton;
    [SerializeField]
    private Image watchADButtonLoading;

    [SerializeField]
    private GameObject starImage;
    [SerializeField]
    private GameObject videoImage;
    [SerializeField]
    private GameObject hearts;
    [SerializeField]
    private GameObject bigStarImage;
    [SerializeField]
    private GameObject animEndTarget;

    [SerializeField]
    private Text watchAdDiamondText;
    [SerializeField]
    private Text initCountText;
    [SerializeField]
    private Text multipleText;

    /// <summary>
    /// Set by OnVideoReward; OnVideoClosed doubles the payout only if this is already true when the
    /// closed event arrives.
    /// </summary>
    private bool hasReward;
    /// <summary>
    /// True while the button waits for a video, so OnVideoLoaded enables the button only once.
    /// </summary>
    private bool shownWatchADLoading;
    /// <summary>
    /// Keeps PlayAnim to a single animation instance.
    /// </summary>
    private bool isShowRewardAnim;
    private int multiple;
    private float initReward;
    /// <summary>
    /// Shared by OnClaimClicked and OnVideoClosed, so hearts are added at most once.
    /// </summary>
    private bool isRewarded;
    private bool isClickVideoBtn;
    /// <summary>
    /// Remembers whether the game was running before Show paused it, so OnDestroy can restore the
    /// time scale.
    /// </summary>
    private bool resumeTimeOnClose;

    protected float duration = 0.45f;

    private Sequence tweener;

    public WelcomeBackStageDialog() { }

    public override void Show()
    {
        base.Show();

        Reg.EventDispatcher.AddEventListener<AppEvent<string>>("loginVideoRewarded", OnVideoReward);
        Reg.EventDispatcher.AddEventListener<AppEvent>("loginVideoLoaded", OnVideoLoaded);
        Reg.EventDispatcher.AddEventListener<AppEvent>("loginVideoClosed", OnVideoClosed);
        Reg.EventDispatcher.AddEventListener<AppEvent>("add_coins_anim_end", this.OnAddCoinAnimEnd);

        if (Time.timeScale > 0.1f) {
            resumeTimeOnClose = true;
        }
        // Freezes scaled time, so every tween in this dialog uses SetUpdate(true) to run on
        // unscaled time.
        Time.timeScale = 0.0f;

        initReward = dialogContext.heartsCount;
        SetHeartsText(initReward, true);

        if (AppHintRewardAd.LoginReward.IsLoadedWhenShow())
        {
            watchADButtonLoading.gameObject.SetActive(false);
            videoImage.SetActive(true);
            watchADButton.interactable = true;
        }
        else
        {
            watchADButtonLoading.gameObject.SetActive(true);
            videoImage.SetActive(false);

            watchADButton.interactable = false;
            shownWatchADLoading = true;
        }

        PlatformUtils.recordLoginRewardShown();
        PlatformUtils.ReportRealTimeEvent("welback", "show");

        // Vector3.forward is (0,0,1), so the panel starts with zero width and height and the
        // OutBack ease overshoots slightly before settling at full size.
        dialogContainer.localScale = Vector3.forward;
        tweener = DOTween.Sequence()
            .Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack))
            .SetUpdate<Sequence>(true);
    }

    public static float GetWelcomeBackRewardHearts()
    {
        int MaxTimeAddition = 3600;
        int MinTimeAddition = 10 * 60;
        long currTime = Utils.TimeUtil.GetCurentUnixTimeStamp();
        long lastTime = PlatformUtils.GetLastQuitTime();
        // Only absences of at least 600 seconds count, and the time is capped at 3600. Example:
        // away 1800 s with 2 hearts per tap gives 1800 * 2 / 10 = 360 hearts, while 5 hours away
        // counts as 3600 s. A last quit time of 0 or less yields 0.
        if (lastTime > 0 && currTime - lastTime >= MinTimeAddition)
        {
            long timeSpace = currTime - lastTime;
            if (timeSpace > MaxTimeAddition)
            {
                timeSpace = MaxTimeAddition;
            }
            float heartCount = timeSpace * StickUpgradeManager.Instance.GetHeartCountPerTap() / 10.0f;
            return heartCount;
        }
        return 0.0f;
    }

    public static float GetWelcomeBackMaxRewardHearts()
    {
        int MaxTimeAddition = 3600;
        // Same formula as GetWelcomeBackRewardHearts, evaluated at the 3600-second cap.
        float heartCount = MaxTimeAddition * StickUpgradeManager.Instance.GetHeartCountPerTap() / 10.0f;
        return heartCount;
    }

    public static string ConvertHeartsAmountToString(float heartsCount)
    {
        string heartsString;
        // Above one billion the value is shown in millions, and above one million in thousands. So
        // 2.5e9 prints as 2,500M and 3e6 as 3,000K, while smaller values print as whole numbers
        // with group separators.
        if (heartsCount > 1e9f)
        {
            heartsString = string.Format("{0:#,##0.#}M", heartsCount / 1e6f);
        }
        else if (heartsCount > 1e6f)
        {
            heartsString = string.Format("{0:#,##0.#}K", heartsCount / 1e3f);
        }
        else
        {
            heartsString = string.Format("{0:n0}", heartsCount);
        }
        return heartsString;
    }

    private void SetHeartsText(float heartsCount, bool isSetAdNum)
    {

        string heartsString = ConvertHeartsAmountToString(heartsCount);
        initCountText.text = heartsString + " Fans";
    }

    public static bool ShowDialog(MonoBehaviour monoBehaviour)
    {
        // To avoid show Dialog when init game
        bool firstTime = CPlayerPrefs.GetBool("welcome_back_first_time", true);
        if (firstTime)
        {
            CPlayerPrefs.SetBool("welcome_back_first_time", false);
            return false;
        }

        long lastQuitTime = PlatformUtils.GetLastQuitTime();
        long lastShowTime = GetLastShowTime();
        // A matching saved show time means the dialog was already shown for this quit, so each
        // quit shows it at most once.
        if (lastQuitTime != lastShowTime)
        {
            float rewardHearts = GetWelcomeBackRewardHearts();
            if (rewardHearts > 0)
            {
                // The dialog opens after 2.5 seconds, scheduled on the given MonoBehaviour. The
                // show time is saved only inside the callback, when the dialog is actually
                // requested.
                Timer.Schedule(2.5f, () =>
                {
                    DialogUtil.ShowDialogWithContext("WelcomeBackStageDialog", new WelcomeBackStageDialogContext(rewardHearts));
                    SetLastShowTime(lastQuitTime);
                }, monoBehaviour);
                return true;
            }
        }

        return false;
    }

    public static void SetLastShowTime(long time)
    {
        // Stores the quit timestamp so the next ShowDialog can compare it with GetLastQuitTime.
        CPlayerPrefs.SetInt("welcome_back_show_time", Convert.ToInt32(time));
    }

    public static int GetLastShowTime()
    {
        return CPlayerPrefs.GetInt("welcome_back_show_time", 0);
    }

    public void OnCloseClicked()
    {
        Close();
        PlatformUtils.ReportRealTimeEvent("welback", "dialog_close");
    }

    public void OnClaimClicked()
    {
        if (isRewarded)
        {
            return;
        }
        SoundHelper.Button();

        isRewarded = true;
        // Hearts are added before the animation starts, so they do not depend on the animation
        // finishing.
        GameRecord.AddHearts(initReward);
        PlatformUtils.ReportRealTimeEvent("welback", "claim");

        ClaimWithAnim(initReward);
    }

    void ClaimWithAnim(float finalNum)
    {
        SetHeartsText(finalNum, false);
        CanvasGroup CanvasGroup = dialogContainer.GetComponent<CanvasGroup>();

        var s = DOTween.Sequence();
        s.SetUpdate<Sequence>(true);

        // The hearts icon rises 500 units over 1.3 s while popping to 1.2 scale. At 0.6 s a 0.7 s
        // fade starts, and the dialog closes when that fade ends, about 1.3 s after the claim.
        s.Append(hearts.transform.DOLocalMoveY(500f, 1.3f, false));
        s.Join(hearts.transform.DOScale(1.2f, 0.2f).SetEase(Ease.OutBack));

        s.InsertCallback(0.6f, () => {
            var s2 = DOTween.Sequence();
            s2.SetUpdate<Sequence>(true);
            s2.Append(hearts.GetComponent<CanvasGroup>().DOFade(0, 0.7f));
            s2.OnComplete<Sequence>(() => {
                Close();
            });
        });
    }


    public void OnVideoClicked()
    {
        if (isClickVideoBtn)
        {
            return;
        }
        SoundHelper.Button();

        // Blocks repeat taps; the reward itself arrives through the loginVideoRewarded and
        // loginVideoClosed events.
        isClickVideoBtn = true;
        VideoController.Instance.TryLookVideo(AppHintRewardAd.LoginReward);
        PlatformUtils.ReportRealTimeEvent("welback", "video_click");
    }

    private void OnVideoClosed(AppEvent evt)
    {
        if (isRewarded) return;
        isRewarded = true;
        float heartsCount = initReward;
        // Example: a base of 360 hearts becomes 720 when the video reward was granted, and stays
        // 360 without it.
        if (hasReward)
        {
            heartsCount = initReward + initReward;
        }
        GameRecord.AddHearts(heartsCount);
        ClaimWithAnim(heartsCount);
    }

    private IEnumerator DelayExcuteTask(float time, int coinNum)
    {
        yield return new WaitForSeconds(time);
        PlayAnim(coinNum);
    }

    private void PlayAnim(int coins)
    {
        if (isShowRewardAnim)
        {
            return;
        }
        isShowRewardAnim = true;
        // The animation's end event, add_coins_anim_end, closes this dialog through
        // OnAddCoinAnimEnd.
        AddCoinAnimation prefab = Resources.Load<AddCoinAnimation>("Dialogs/AddCoinsAnim");
        AddCoinAnimation animInstance = Instantiate<AddCoinAnimation>(prefab);
        animInstance.gameObject.SetActive(true);
        animInstance.AddCoins = coins;
        animInstance.isPositionCenter = false;
    }
    public void OnAddCoinAnimEnd(AppEvent evt)
    {
        this.Close();
    }
    private void OnVideoReward(AppEvent<string> evt)
    {
        hasReward = true;
        UserStrategy.RecordVideoAdWatchTimes();
    }

    private void OnVideoLoaded(AppEvent evt)
    {
        if (shownWatchADLoading)
        {
            watchADButton.interactable = true;
            videoImage.SetActive(true);
            watchADButtonLoading.gameObject.SetActive(false);
            shownWatchADLoading = false;
        }
    }

    public override void Close()
    {
        // Stops the opening scale tween in case Close comes while it is still running.
        tweener.Kill();
        tweener = null;

        base.Close();

        Reg.OnShowFloatPig();
    }

    private void OnDestroy()
    {
        Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("loginVideoRewarded", OnVideoReward);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("loginVideoLoaded", OnVideoLoaded);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("loginVideoClosed", OnVideoClosed);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("add_coins_anim_end", this.OnAddCoinAnimEnd);

        // Time resumes if no other dialog is open, or if the game was running before this dialog
        // paused it.
        if (!Dialog.HasDialogShowing() || resumeTimeOnClose)
        {
            Time.timeScale = 1f;
        }
    }
}
