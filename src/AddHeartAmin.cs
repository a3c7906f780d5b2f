/*
 * Animates a heart image on Start and ignores Time.timeScale. It pops from zero to full scale in
 * 0.1 s, then rises 900 to 999 units while drifting up to 200 units sideways. From the 1 s mark it
 * fades out while growing to 1.3x, and it destroys itself when the sequence ends at 3.1 s.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AddHeartAmin : MonoBehaviour
{
    void Start()
    {
        var rangeY = UnityEngine.Random.Range(900, 1000);
        var durationScale = 0.1f;
        var durationAll = 3;
        var durationAlphaStart = 0.2f;
        var durationScaleStart = 1;
        var durationScaleUp = 2;
        var img = GetComponent<RectTransform>();
        img.localScale = Vector3.zero;
        var sequence = DOTween.Sequence();
        sequence.Append(img.DOScale(1, durationScale));
        sequence.Append(img.DOAnchorPosY(img.anchoredPosition.y + rangeY, durationAll));
        sequence.Insert(durationAlphaStart, img.DOAnchorPosX(img.anchoredPosition.x + UnityEngine.Random.RandomRange(-200, 200), durationAll - durationAlphaStart));
        sequence.Insert(durationScaleStart, GetComponent<Image>().DOFade(0, durationScaleUp));
        sequence.Insert(durationScaleStart, img.DOScale(1.3f, durationScaleUp));
        sequence.OnComplete(() =>
        {
            Destroy(gameObject);
        });
        sequence.SetUpdate(true);
    }
}
