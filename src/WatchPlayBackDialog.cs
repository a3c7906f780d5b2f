/*
 * Offers to spend 200 coins to play back a community event video while pausing the game. A paid
 * request dispatches watch_play_video with the context type and closes; too few coins opens the
 * shop and keeps this dialog open. The static isClosed flag is cleared in Show and set in Close.
 */
using DG.Tweening;
using SimpleJSON;
using UnityEngine;

public class WatchPlayBackDialogContext : DialogContext
{

    public WatchPlayBackDialogContext(WatchCommunityEventType type, string from = null) : base(from)
    {
        Type = type;

    }


    public WatchCommunityEventType Type { get; protected set; }
}

public class WatchPlayBackDialog : Dialog<WatchPlayBackDialogContext>
{
    [SerializeField]
    private Transform dialogContainer;

    private Sequence tweener;
    public static bool isClosed = false;


    private bool isClickVideoBtn;
    private bool isRewarded;

    /// <summary>
    /// Close clears this after restoring timeScale itself, so OnDestroy resumes the game only when
    /// the dialog is destroyed without Close.
    /// </summary>
    private bool resumeGameOnDestroy = true;

    public override void Show()
    {
        base.Show();
        dialogContainer.localScale = Vector3.forward;

        tweener = DOTween.Sequence();
        tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        tweener.SetUpdate(true);

        Time.timeScale = 0;
        isClosed = false;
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

    public void OnCostButtonClick()
    {
        if (GameRecord.CoinsVolume >= 200)
        {
            GameRecord.CostCoins(200);
            Reg.EventDispatcher.DispatchEventWith("watch_play_video", this.dialogContext.Type);
            Close();
        }
        else
        {
            ShopDialog.ShowDialog(true);
        }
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
