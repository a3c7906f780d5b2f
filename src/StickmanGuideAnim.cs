/*
 * Fades a guide text and image in, holds them, fades them out, and then destroys its own object. A
 * Reg.OnStickGuideStop signal cuts this short and destroys the object at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StickmanGuideAnim : MonoBehaviour {
    [SerializeField] public Text guideText;
    [SerializeField] public Image guideImage;

    private Sequence sequence;
    private bool isRegisterCallback;

    private void Start() {
        StartAnim();
        Reg.OnStickGuideStop.AddListener(StopAnim);
        isRegisterCallback = true;
    }

    private void StartAnim() {
        float fadeDuration = 0.8f;
        // Zero-duration fades hide both at once, so the fade-in starts from invisible.
        guideText.DOFade(0, 0);
        guideImage.DOFade(0, 0);

        sequence = DOTween.Sequence();

        sequence.AppendInterval(0.5f);
        sequence.Append(guideText.DOFade(1, fadeDuration)).Join(guideImage.DOFade(1, fadeDuration));
        // Timeline: 0.5 s wait, 0.8 s fade in, 10 s hold, 0.8 s fade out, so the object lives
        // about 12.1 s.
        sequence.AppendInterval(10);
        sequence.Append(guideText.DOFade(0, fadeDuration)).Join(guideImage.DOFade(0, fadeDuration));
        sequence.OnComplete(() => {
            Destroy(gameObject);
        });
    }

    private void StopAnim() {
        if (sequence != null) {
            sequence.Kill();
            Destroy(gameObject);
        }
    }

    private void OnDestroy() {
        // OnDestroy can run without Start having run, so the flag limits removal to a listener
        // that was actually added.
        if (isRegisterCallback) {
            Reg.OnStickGuideStop.RemoveListener(StopAnim);
        }
    }
}
