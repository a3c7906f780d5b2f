/*
 * Shows a guide dialog that freezes game time and reveals its OK button only after a two-second
 * real-time delay. Pressing OK starts the fade-out Close and then calls ClearAllDialogs. Time
 * resumes when the fade completes or when the object is destroyed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StickmanGuideDialog : Dialog
{
    [SerializeField]
    private Transform dialogContainer;
    [SerializeField]
    private Image panel;
    [SerializeField]
    private RectTransform stickman;
    [SerializeField]
    private RectTransform guideContainer;
    [SerializeField]
    private RectTransform guideText;
    [SerializeField]
    private RectTransform okButton;

    private Sequence tweener;

    public static StickmanGuideDialog ShowDialog()
    {
        StickmanGuideDialog dialog = (StickmanGuideDialog)DialogUtil.ShowDialog("StickmanGuideDialog");
        return dialog;
    }

    public void OnOKButtonClick()
    {
        string newLevelName = GameRecord.GetLevelName(GameRecord.CurrentLevel);
        Close();
        ClearAllDialogs();
    }

    protected override void PlayShowSound()
    {

    }

    public override void Show()
    {
        base.Show();
        // Scale (0,0,1) hides the button until the delayed pop-in tween grows it to full size.
        okButton.gameObject.transform.localScale = Vector3.forward;
        var sequence = DOTween.Sequence();
        sequence.AppendInterval(2f);
        sequence.Append(okButton.gameObject.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack));
        sequence.SetUpdate(true);

        // All tweens here use unscaled time, so they keep running after the clock is stopped.
        Time.timeScale = 0f;
    }

    public override void Close()
    {
        var sequence = DOTween.Sequence();
        sequence.Append(panel.DOFade(0f, 0.5f));
        sequence.SetUpdate(true);
        sequence.OnComplete(() =>
        {
            Time.timeScale = 1f;
            base.Close();
        });
        sequence.SetUpdate(true);
    }

    private void OnDestroy()
    {
        Time.timeScale = 1f;
    }
}
