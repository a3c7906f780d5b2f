/*
 * Shows a short text message that fades in and closes itself after 2.5 s. Calling UpdateToast
 * again replaces the text and restarts the countdown. The timer counts scaled game time. The
 * dismiss callback runs as soon as the fade-out starts, before the dialog is actually closed.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Toast : Dialog
{
    [SerializeField]
    private CanvasGroup toastPanel;
    [SerializeField]
    private Text toastText;

    public const float DefaultAutoDismissDuration = 2.5f;

    private Action didDissmissAction;

    private Coroutine coroutine;

    public static Toast ShowToast(string toast, Action dismissCallback)
    {
        Toast dialog = (Toast)DialogUtil.ShowDialog("Toast");
        dialog.SetDissmissCallback(dismissCallback);
        dialog.UpdateToast(toast);
        return dialog;
    }

    public void UpdateToast(string toast)
    {
        toastText.text = toast;
        StartAutoDismiss(DefaultAutoDismissDuration);
    }

    public void SetDissmissCallback(Action dismissCallback)
    {
        this.didDissmissAction = dismissCallback;
    }

    private void StartAutoDismiss(float dismissTime)
    {
        if (coroutine != null)
        {
            // Stopping the old timer keeps a replaced message from closing early.
            StopCoroutine(coroutine);
            coroutine = null;
        }
        coroutine = StartCoroutine(AutoDismiss(dismissTime));
    }

    IEnumerator AutoDismiss(float dismissTime)
    {
        yield return new WaitForSeconds(dismissTime);
        coroutine = null;
        Close();
        if (this.didDissmissAction != null) this.didDissmissAction();
    }

    public override void Show()
    {
       base.Show();
        // A zero-length fade sets the alpha to 0 at once, so the 0.2 s fade-in always starts from
        // invisible.
        toastPanel.DOFade(0f, 0f);
        toastPanel.DOFade(1, 0.2f);
    }

    public override void Close()
    {
        toastPanel.DOFade(0f, 0.2f).OnComplete(()=>
        {
            base.Close();
        });
    }
}
