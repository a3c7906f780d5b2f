/*
 * Shows a tutorial hand over a target, with a pulsing mask behind it. SetGuideType moves both to
 * the target, StartAnim loops the mask pulse and a hand press, and StopAnim kills both loops and
 * hides the guide.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StageGuide : MonoBehaviour {

    [SerializeField]
    Image handImage;

    [SerializeField]
    RectTransform bgMaskTransform;

    [SerializeField]
    Sprite normalHand;

    [SerializeField]
    Sprite pressedHand;

    float initY;

    Vector3 originPosition;

    Sequence sequence;

    Sequence maskSequence;

	void Start () {
        initY = handImage.rectTransform.anchoredPosition.y;
	}

    public void SetGuideType(StageGuideType type, Transform target)
    {
        Vector3 targetPosition = target.GetComponent<RectTransform>().anchoredPosition;
        // The offset places the hand to the right of and below the target; initY stores the
        // resting height for the press.
        handImage.rectTransform.anchoredPosition = targetPosition + new Vector3(80, -90);
        bgMaskTransform.anchoredPosition = targetPosition;
        initY = handImage.rectTransform.anchoredPosition.y;
    }

    public void StartAnim()
    {
        float scaleTime = 0.6f;
        bgMaskTransform.localScale = Vector3.one;
        var seq = DOTween.Sequence();
        seq.Append(bgMaskTransform.DOScale(1.2f, scaleTime).SetEase(Ease.OutBack));
        seq.Append(bgMaskTransform.DOScale(1.0f, scaleTime).SetEase(Ease.OutBack));
        seq.SetLoops(-1);
        // SetUpdate(true) runs both loops on unscaled time, so they keep playing when
        // Time.timeScale is 0.
        seq.SetUpdate(true);
        maskSequence = seq;

        initY = handImage.rectTransform.anchoredPosition.y;
        sequence = DOTween.Sequence();
        // The hand rises 4 units and shows the pressed sprite at the top, then returns and shows
        // the normal sprite, each leg taking 0.6 s.
        sequence.Append(handImage.rectTransform.DOAnchorPosY(initY + 4, scaleTime).OnComplete(() => {
            handImage.sprite = pressedHand;
        }));

        sequence.Append(handImage.rectTransform.DOAnchorPosY(initY, scaleTime).OnComplete(() => {
            handImage.sprite = normalHand;
        }));

        sequence.SetLoops(-1);
        sequence.SetUpdate(true);
        sequence.Play();
    }

    public void StopAnim()
    {
        // Guarded by sequence, which is set to null here, so a second call (for example from
        // OnDestroy after StopAnim) does nothing. maskSequence is killed alongside it because
        // StartAnim sets both together.
        if (sequence != null)
        {
            sequence.Kill();
            maskSequence.Kill();
            gameObject.SetActive(false);
            sequence = null;
        }
    }

    void OnDestroy() {
        StopAnim();
    }
}
