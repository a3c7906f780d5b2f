/*
 * Plays a heart breaking in two: Break dims the main image and rotates two half images apart while
 * fading them, and Reset restores the heart at a given alpha with the halves hidden. Both kill any
 * running sequence first, so two animations never overlap.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Heart : MonoBehaviour {
    [SerializeField] private Image myImage;
    [SerializeField] private Image leftHeartImage;
    [SerializeField] private Image rightHeartImage;

    private Sequence sequence;

    public void Break() {
        sequence.Kill();
        sequence = null;
        myImage.SetAlpha(0.4f);
        leftHeartImage.gameObject.SetActive(true);
        // A previous Break faded the halves out, so they are made opaque again before the new
        // break.
        leftHeartImage.SetAlpha(1.0f);
        leftHeartImage.transform.localScale = Vector3.one;
        rightHeartImage.gameObject.SetActive(true);
        rightHeartImage.SetAlpha(1.0f);
        rightHeartImage.transform.localScale = Vector3.one;
        sequence = DOTween.Sequence();
        sequence.Append(leftHeartImage.transform.DORotate(new Vector3(0, 0, 70), 0.3f));
        sequence.Join(rightHeartImage.transform.DORotate(new Vector3(0, 0, -70), 0.3f));
        sequence.Join(leftHeartImage.DOFade(0, 0.3f));
        sequence.Join(rightHeartImage.DOFade(0, 0.3f));

        sequence.OnComplete(() => {
            leftHeartImage.gameObject.SetActive(false);
            rightHeartImage.gameObject.SetActive(false);
        });
        // Runs on unscaled time, so the break still plays while timescale is 0.
        sequence.SetUpdate(true);

    }

    public void Reset(float alpha = 1.0f) {
        sequence.Kill();
        sequence = null;
        myImage.SetAlpha(alpha);
        leftHeartImage.gameObject.SetActive(false);
        rightHeartImage.gameObject.SetActive(false);
    }
}
