/*
 * Pauses the game behind an animated reminder that shows an ink limit in ml. The context carries
 * that number and an optional callback to run on close. Close resumes time and then runs the
 * callback, while OnDestroy resumes time only when Close never ran.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class InkLimitRemindDialogContext : DialogContext
{
    public InkLimitRemindDialogContext(int limitedNum) : base(null){
        this.limitedNum = limitedNum;
    }

    public InkLimitRemindDialogContext(int limitedNum, Action actionClose) : base(null)
    {
        this.limitedNum = limitedNum;
        ActionClose = actionClose;
    }

    public int limitedNum { get; protected set; }
    public Action ActionClose {
        get; protected set;
    }
}

public class InkLimitRemindDialog : Dialog<InkLimitRemindDialogContext>
{
    [SerializeField]
    UnityEngine.Transform dialogContainer;
    [SerializeField]
    Text limitedNum;

    bool resumeGameOnDestroy = true;

    public override void Show()
    {
        base.Show();
        // Vector3.forward has zero x and y, so the panel grows from nothing. SetUpdate(true) lets
        // the tween play while the time scale is 0.
        dialogContainer.localScale = Vector3.forward;
        dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetUpdate(true);

        Time.timeScale = 0;

        limitedNum.text = string.Format("{0}ml", dialogContext.limitedNum);
    }

    private void OnDestroy()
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

    public void OnPlayClicked()
    {
        Close();
    }

    public override void Close()
    {
        Time.timeScale = 1;
        // Cleared so a later destroy does not override any time scale the close callback sets.
        resumeGameOnDestroy = false;
        base.Close();

        if (dialogContext.ActionClose != null)
        {
            dialogContext.ActionClose();
        }
    }
}
