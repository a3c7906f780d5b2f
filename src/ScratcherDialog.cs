/*
 * Runs a scratch-card dialog that pauses gameplay by setting Time.timeScale to 0 and pops its
 * container in with a scale tween that runs on unscaled time. On show it fills two card items from
 * the gift manager's list and subscribes to the "go_next_level" and "close_dialog" events, both of
 * which close it. Close stops the tween, sets the static isClosed flag, restores time scale and
 * tells OnDestroy not to resume again. OnDestroy still restores time if the object is destroyed
 * without Close, and it removes both listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScratcherDialog : Dialog<ScratcherDialogContext>
{
    [SerializeField] RectTransform dialogContainer;
    [SerializeField] ScratcherCardItem cashCardItem;
    [SerializeField] ScratcherCardItem luckyCardItem;
    [SerializeField] ScratcherCardItem dreamCardItem;

    /// <summary>
    /// Static, so other code can read it without a reference. Show resets it to false and Close
    /// sets it to true.
    /// </summary>
    public static bool isClosed = false;

    private Sequence tweener;

    /// <summary>
    /// Close clears this so that OnDestroy does not set the time scale a second time.
    /// </summary>
    private bool resumeGameOnDestroy = true;

    public override void Show()
    {
        base.Show();

        // Vector3.forward is (0,0,1), so X and Y collapse to zero and the tween grows the dialog
        // from nothing.
        dialogContainer.localScale = Vector3.forward;

        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        // The time scale is set to 0 just below, so the tween must use unscaled time or it would
        // never play.
        tweener.SetUpdate(true);

        Time.timeScale = 0;

        isClosed = false;

        var scatcherGiftTypes = GiftManager.Instance.GetScatcherGiftTypeList();

        luckyCardItem.SetCardInfo(scatcherGiftTypes[0], false);
        // The second argument is true only when the context says the reward is not free. The lucky
        // card always gets false.
        dreamCardItem.SetCardInfo(scatcherGiftTypes[1], !dialogContext.IsRewardFree);

        Reg.EventDispatcher.AddEventListener<AppEvent>("go_next_level", OnGoNextLevel);
        Reg.EventDispatcher.AddEventListener<AppEvent>("close_dialog", OnCloseDialog);
    }

    private void OnGoNextLevel(AppEvent evt)
    {
        Close();
    }

    private void Start()
    {
        float ratio = 1.0f * Screen.width / Screen.height;
        // On wider screens, for example 1080/1536 ≈ 0.703, the container loses 420 units of height
        // and the dream card is hidden.
        if (ratio >= 0.7f)
        {
           dialogContainer.sizeDelta = new Vector2(dialogContainer.sizeDelta.x, dialogContainer.sizeDelta.y - 420);
           dreamCardItem.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (resumeGameOnDestroy)
        {
            Time.timeScale = 1;
        }
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("go_next_level", OnGoNextLevel);
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("close_dialog", OnCloseDialog);
    }

    void OnCloseDialog(AppEvent evt)
    {
        Close();
    }

    public void OnCloseClicked()
    {
        Close();
    }

    public override void Close()
    {
        tweener.Kill();
        tweener = null;
        isClosed = true;
        Time.timeScale = 1;
        resumeGameOnDestroy = false;
        base.Close();
    }
}
