/*
 * On start, hides the sprite instantly, then over 0.9 s scales it to 1.5 and lifts it 0.5 units
 * while it fades in until 0.297 s and back out until 0.891 s.
 */
using DG.Tweening;
using UnityEngine;

public class FadeScaleAway : MonoBehaviour{
    // Use this for initialization
    void Start () {

        Vector3 position = transform.position;

        SpriteRenderer target = GetComponent<SpriteRenderer>();
        target.DOFade(0f, 0f);

        float scale = 1.5f;
        float duration = 0.9f;

        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOScale(scale, duration));
        sequence.Join(transform.DOMoveY(position.y + 0.5f, duration));
        sequence.Join(target.DOFade(1.0f, duration * 0.33f));
        sequence.Insert(duration * 0.33f, target.DOFade(0f, duration * 0.66f));
    }
}
