/*
 * Shows a tip panel that slides in from the left, freezes game time while visible, and closes
 * itself after a delay that grows with the text length. ShowTip stores the dismiss callback and
 * sets the text, which starts the timer. The timer waits in real time because the game clock is
 * stopped. Close slides the panel out to the right; when that finishes, it restores time, closes
 * the dialog and then runs the callback.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StickmanEnterTip : Dialog
{
    [SerializeField]
    private Image panel;
    [SerializeField]
    private Text tipText;
    [SerializeField]
    private RectTransform viewRectTransform;

    private Action didDissmissAction;

    private Coroutine coroutine;

    public static StickmanEnterTip ShowTip(string tip, Action dismissCallback = null)
    {
        StickmanEnterTip dialog = (StickmanEnterTip)DialogUtil.ShowDialog("StickmanEnterTip");
        dialog.SetDissmissCallback(dismissCallback);
        dialog.SetTip(tip);
        return dialog;
    }

    private void SetTip(string tip)
    {
        tipText.text = tip;
        // Roughly 0.09 s per character with a 3.5 s floor: a 20-character tip stays 3.5 s, a
        // 50-character tip 4.5 s.
        float dismissTime = Mathf.Max(3.5f, 0.09f * tip.Length);
        StartAutoDismiss(dismissTime);
    }

    public void SetDissmissCallback(Action dismissCallback)
    {
        this.didDissmissAction = dismissCallback;
    }

    private void StartAutoDismiss(float dismissTime)
    {
        // Stopping a pending timer makes a new tip restart the countdown rather than close early.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
        coroutine = StartCoroutine(AutoDismiss(dismissTime));
    }

    IEnumerator AutoDismiss(float dismissTime)
    {
        yield return new WaitForSecondsRealtime(dismissTime);
        coroutine = null;
        Close();
    }

    protected override void PlayShowSound()
    {

    }

    public override void Show()
    {
        base.Show();
        Vector2 origianlPos = viewRectTransform.anchoredPosition;
        // Starts 800 units left of its laid-out position; the tween below brings it back after a
        // 0.2 s delay.
        viewRectTransform.anchoredPosition = origianlPos + new Vector2(-800, 0f);
        var sequence = DOTween.Sequence();
        sequence.AppendInterval(0.2f);
        sequence.Append(panel.DOFade(0.3f, 0.4f));
        sequence.Join(viewRectTransform.DOAnchorPos(origianlPos, 0.5f).SetEase(Ease.OutBack));
        sequence.SetUpdate(true);

        Time.timeScale = 0f;
    }

    public override void Close()
    {
        var sequence = DOTween.Sequence();
        sequence.Append(panel.DOFade(0f, 0.4f));
        sequence.Join(viewRectTransform.DOAnchorPosX(viewRectTransform.anchoredPosition.x + 1200, 0.4f));
        sequence.SetUpdate(true);
        sequence.OnComplete(() =>
           {
               Time.timeScale = 1f;
               base.Close();
               if (didDissmissAction != null) didDissmissAction();
           });
    }

    /// <summary>
    /// Restores time if the object is destroyed before Close's tween completes.
    /// </summary>
    private void OnDestroy()
    {
        Time.timeScale = 1f;
    }
}
