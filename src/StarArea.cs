/*
 * Shows a star rating on a fixed row of images, with the filled stars popping in through one
 * DOTween sequence.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StarArea : MonoBehaviour
{
    [SerializeField] private Image[] stars;
    [SerializeField] private Sprite starFill;
    [SerializeField] private Sprite starEmpty;

    // fills the first count stars, popping them in one by one when animated, then calls back
    public void SetStarCount(int count, Action callback, bool animate)
    {
        Sequence sequence = DOTween.Sequence();
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].sprite = i < count ? starFill : starEmpty;
            if (animate && i < count)
            {
                stars[i].transform.localScale = Vector3.zero;
                // Appended tweens play one after another for 0.3 seconds each, so count 3 takes
                // 0.9 seconds before the callback runs.
                sequence.Append(stars[i].transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
            }
        }
        // Unscaled time lets the stars animate even when the time scale is zero.
        sequence.SetUpdate(true);
        sequence.OnComplete(() =>
        {
            if (callback != null) callback();
        });
    }
}
