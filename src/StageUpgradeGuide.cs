/*
 * Shows a pointing hand that swings out from its starting anchored position and back three times,
 * 7.2 s in all, and then fades the hand out over 0.2 s. Separately, 8 s after start the whole
 * canvas group fades over 0.25 s and the object destroys itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StageUpgradeGuide : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public Image handImage;
  
    // Use this for initialization
    void Start()
    {
        PlayHandAnimation();

        Timer.Schedule(8.0f, () =>
        {
            canvasGroup.DOFade(0f, 0.25f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        }, this);
    }

    private void PlayHandAnimation()
    {
        Vector2 position = handImage.rectTransform.anchoredPosition;

        Sequence sequence = DOTween.Sequence();
        // Each swing aims at a slightly different offset, but every return goes back to the same
        // start point.
        sequence.Append(handImage.rectTransform.DOAnchorPos(position + new Vector2(200f, 220f), 1.2f));
        sequence.Append(handImage.rectTransform.DOAnchorPos(position, 1.2f));
        sequence.Append(handImage.rectTransform.DOAnchorPos(position + new Vector2(180f, 200f), 1.2f));
        sequence.Append(handImage.rectTransform.DOAnchorPos(position, 1.2f));
        sequence.Append(handImage.rectTransform.DOAnchorPos(position + new Vector2(200f, 200f), 1.2f));
        sequence.Append(handImage.rectTransform.DOAnchorPos(position, 1.2f));

        sequence.OnComplete(() =>
        {
            handImage.DOFade(0.0f, 0.2f);
        });
    }
}
