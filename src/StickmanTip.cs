/*
 * Shows a stickman tip that slides in, animates its text, then reveals a pulsing close button,
 * with game time frozen throughout. Show picks a random stickman icon and starts the slide and
 * fade. Once the text effect reports completion, it scales in the close button and starts its
 * endless pulse. Close, guarded against running twice, slides the panel out, then restores time,
 * closes the dialog, runs the dismiss callback and kills the pulse loop.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StickmanTip : Dialog
{
    [SerializeField]
    private Image panel;
    [SerializeField]
    private Image stickmanImage;
    [SerializeField]
    private Sprite[] icons;
    [SerializeField]
    private Image tipImage;
    [SerializeField]
    private Text tipText;
    [SerializeField]
    private RectTransform viewRectTransform;
    [SerializeField]
    private Button closeBtn;

    public const float DefaultAutoDismissDuration = 3f;

    private Action didDissmissAction;

    private Coroutine coroutine;
    private Sequence buttonSequence;
    /// <summary>
    /// Set once Close starts, so repeated clicks or the timer cannot start a second exit tween.
    /// </summary>
    private bool isClosing;

    public static StickmanTip ShowTip(string tip, Action dismissCallback = null)
    {
        StickmanTip dialog = (StickmanTip)DialogUtil.ShowDialog("StickmanTip");
        dialog.SetDissmissCallback(dismissCallback);
        dialog.SetTip(tip);
        return dialog;
    }

    private void SetTip(string tip)
    {
        tipText.text = tip;
    }

    public void SetDissmissCallback(Action dismissCallback)
    {
        this.didDissmissAction = dismissCallback;
    }

    private void StartAutoDismiss(float dismissTime)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
        coroutine = StartCoroutine(AutoDismiss(dismissTime));
    }

    IEnumerator AutoDismiss(float dismissTime)
    {
        // Real-time wait, since Show sets the time scale to 0.
        yield return new WaitForSecondsRealtime(dismissTime);
        coroutine = null;
        Close();
        if (this.didDissmissAction != null) this.didDissmissAction();
    }

    public override void Show()
    {
        base.Show();
        closeBtn.onClick.AddListener(OnCloseClicked);
        // Hidden at scale (0,0,1) until the text effect finishes.
        closeBtn.gameObject.transform.localScale = Vector3.forward;
        if(icons != null)
        {
            // Integer Random.Range excludes the maximum, so any index from 0 to Length - 1 can be
            // chosen.
            int index = UnityEngine.Random.Range(0, icons.Length);
            stickmanImage.sprite = icons[index];
        }

        Vector2 origianlPos = viewRectTransform.anchoredPosition;
        viewRectTransform.anchoredPosition = origianlPos + new Vector2(-800, 0f);
        var sequence = DOTween.Sequence();
        sequence.Append(panel.DOFade(0.3f, 0.2f));
        sequence.Join(viewRectTransform.DOAnchorPos(origianlPos, 0.4f).SetEase(Ease.OutBack));

        var textUpdateAnim = tipText.GetComponent<TextUpdateAnim>();
        // The callback runs after the 0.4 s slide, so the text animates only once the panel has
        // settled; the button appears 0.5 s after the text effect ends.
        sequence.AppendCallback(() =>
            {
                textUpdateAnim.StartEffect(()=> {
                    var closeButtonSequence = DOTween.Sequence();
                    closeButtonSequence.AppendInterval(0.5f);
                    closeButtonSequence.Append(closeBtn.gameObject.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack));
                    closeButtonSequence.SetUpdate(true);
                    closeButtonSequence.OnComplete(() =>
                    {
                        PlayButtonAnim();
                    });
                });
            });
        sequence.SetUpdate(true);

        Time.timeScale = 0f;
    }

    private void PlayButtonAnim()
    {
        buttonSequence = DOTween.Sequence();
        closeBtn.gameObject.transform.localScale = Vector3.one;
        // One cycle is a 1 s wait, then two 0.4 s pulses to 1.2× with a 0.1 s gap after each, 2 s
        // in total, repeated forever.
        buttonSequence.AppendInterval(1f);
        buttonSequence.Append(closeBtn.gameObject.transform.DOScale(1.2f, 0.2f));
        buttonSequence.Append(closeBtn.gameObject.transform.DOScale(1f, 0.2f));

        buttonSequence.AppendInterval(0.1f);
        buttonSequence.Append(closeBtn.gameObject.transform.DOScale(1.2f, 0.2f));
        buttonSequence.Append(closeBtn.gameObject.transform.DOScale(1f, 0.2f));

        buttonSequence.AppendInterval(0.1f);

        // -1 loops forever, so the sequence has to be killed when the tip closes.
        buttonSequence.SetLoops(-1);
        buttonSequence.SetUpdate(true);
    }

    private void OnCloseClicked()
    {
        SoundHelper.Button();
        Close();
    }

    public override void Close()
    {
        if (isClosing)
        {
            return;
        }
        isClosing = true;
        var sequence = DOTween.Sequence();
        sequence.Append(panel.DOFade(0f, 0.4f));
        sequence.Join(viewRectTransform.DOAnchorPosX(viewRectTransform.anchoredPosition.x + 1400, 0.4f));
        sequence.SetUpdate(true);
        sequence.OnComplete(() =>
        {
            Time.timeScale = 1f;
            base.Close();
            if (didDissmissAction != null) didDissmissAction();
            if(buttonSequence != null){
                buttonSequence.Kill();
            }
        });
    }

    private void OnDestroy()
    {
        // Restores time if the object is destroyed before the exit tween completes.
        Time.timeScale = 1f;
    }
}
