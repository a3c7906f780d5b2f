/*
 * Shows a skin-picker dialog that pauses the game and scales its container in on unscaled time.
 * Clicking either theme records the choice and applies it immediately. The video callbacks keep a
 * rewarded flag between the reward and close notifications. If a reward arrived, closing the video
 * applies the stored theme choice; otherwise the dialog just closes. Applying a theme reports it,
 * selects the skin, sets the shop-entry flag, closes the dialog and then dispatches
 * "go_next_level".
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkinPreviewDialog : Dialog
{
    [SerializeField] Transform dialogContainer;

    [SerializeField] public Button watchVideoBtn1;
    [SerializeField] public Image videoImage1;
    [SerializeField] public Image watchVideoLoading1;

    [SerializeField] public Button watchVideoBtn2;
    [SerializeField] public Image videoImage2;
    [SerializeField] public Image watchVideoLoading2;

    bool hasReward;

    bool shownWatchADLoading;
    bool isRewarded;

    bool isClickVideoBtn;

    Sequence tweener;

    /// <summary>
    /// Remembered so that a later video-closed callback can apply the same choice through
    /// OnSelectTheme.
    /// </summary>
    bool isSelectTheme1;

    private bool resumeGameOnDestroy = true;

    public override void Show()
    {
        base.Show();

        dialogContainer.localScale = Vector3.forward;

        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        tweener.SetUpdate(true);

        Time.timeScale = 0;
    }

    void OnDestroy()
    {
        if (resumeGameOnDestroy)
        {
            Time.timeScale = 1;
        }
    }

    public void OnCloseClicked()
    {
        Close();
    }

    public void OnTheme1Clicked()
    {
        isSelectTheme1 = true;
        OnSelectTheme();
    }

    public void OnTheme2Clicked()
    {
        isSelectTheme1 = false;
        OnSelectTheme();
    }

    public override void Close()
    {
        tweener.Kill();
        tweener = null;
        Time.timeScale = 1;
        resumeGameOnDestroy = false;
        base.Close();
    }

    private void UpdateVideoButtonState(bool isLoaded)
    {
        // Both buttons stay visible in either state. Only the loading image and the video icon
        // swap, so a not-yet-loaded ad shows the spinner.
        var isLoading = !isLoaded;

        watchVideoBtn1.gameObject.SetActive(true);
        watchVideoLoading1.gameObject.SetActive(isLoading);
        videoImage1.gameObject.SetActive(!isLoading);

        watchVideoBtn2.gameObject.SetActive(true);
        watchVideoLoading2.gameObject.SetActive(isLoading);
        videoImage2.gameObject.SetActive(!isLoading);
    }

    private void OnVideoLoaded(AppEvent evt)
    {
        UpdateVideoButtonState(AppHintRewardAd.Double.IsLoadedWhenShow());
    }

    private void OnVideoReward(AppEvent<string> evt)
    {
        // Only a flag is set here. The theme is applied when the video closes, in OnVideoClosed.
        isRewarded = true;
    }

    private void OnVideoClosed(AppEvent evt)
    {
        if (isRewarded)
        {
            // The flag is cleared before it is applied, so a second close notification cannot
            // apply the theme twice.
            isRewarded = false;
            OnSelectTheme();
        }
        else
        {
            Close();
        }
    }

    void OnSelectTheme()
    {
        if (isSelectTheme1)
        {
            PlatformUtils.ReportRealTimeEvent("skin", "sky", string.Empty);
            SceneSkinManager.Instance.SelectSkin(SceneSkinType.Sky, true);
        }
        else
        {
            PlatformUtils.ReportRealTimeEvent("skin", "candy", string.Empty);
            SceneSkinManager.Instance.SelectSkin(SceneSkinType.Candy, true);
        }
        // Close runs before the event is dispatched, so time scale is already restored when
        // listeners for "go_next_level" react.
        Reg.isShowShopEntryInGamePage = true;
        Close();
        Reg.EventDispatcher.DispatchEvent(new AppEvent("go_next_level"));
    }
}
