/*
 * Loops a sprite that waits 0.4 s, then grows to scale 2 and climbs 1 unit over 1.2 s while fading
 * in and out.
 */
using UnityEngine;
using DG.Tweening;

public class ZzzFadeLoop : MonoBehaviour {

    private Vector3 originPosition;

    void Start() {
        originPosition = transform.position;
        SpriteRenderer sp = GetComponent<SpriteRenderer>();
        sp.DOFade(0.0f, 0);

        float delayTime = 0.4f;
        float scaleTo = 2;
        float duration = 1.2f;
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(delayTime)
            .Append(transform.DOScale(scaleTo, duration));

        sequence.Join(transform.DOMoveY(originPosition.y + 1, duration));
        sequence.Join(sp.DOFade(1, duration * 0.33f));
        // The fade-in covers the first 0.396 s of the motion, and the fade-out starts at 0.796 s
        // and lasts 0.792 s, so each loop ends transparent.
        sequence.Insert(delayTime + duration * 0.33f, sp.DOFade(0, duration * 0.66f));

        sequence.SetLoops(-1);
    }

}
