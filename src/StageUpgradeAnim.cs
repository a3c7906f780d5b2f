/*
 * Plays a white flash: a circle grows to cover the camera view, then fades out and hides itself.
 * Play's callback fires once the circle reaches full size, before the fade starts.
 */
using UnityEngine;
using DG.Tweening;

public class StageUpgradeAnim : MonoBehaviour {

    [SerializeField]
    public GameObject whiteCircle;
    [SerializeField]
    public GameObject[] beams;

    void Start () {
    }

    void Test()
    {
        // Replays the flash every 3 seconds, with no callback, by rescheduling itself.
        Timer.Schedule(3, () =>
        {
            Play(null);
            Test();
        }, this);
    }

    public void Play(System.Action onCompleteAction)
    {
        whiteCircle.SetActive(true);
        whiteCircle.transform.localScale = Vector3.one;
        // A zero-length fade sets full opacity at once, undoing the previous fade-out.
        whiteCircle.GetComponent<SpriteRenderer>().DOFade(1, 0);

        float scaleTarget;

        // The visible world height is twice orthographicSize, and the width follows the screen
        // aspect. Size 5 on a 1080x1920 screen gives a height of 10 and a width of 5.625; since
        // that is portrait, the target scale is 10.
        var cameraHeight = Camera.main.orthographicSize * 2;
        var width = cameraHeight / Screen.height * Screen.width;

        bool isPortrait = Screen.height > Screen.width;

        if (isPortrait)
        {
            scaleTarget = cameraHeight;
        }
        else
        {
            scaleTarget = width;
        }

        var seq = DOTween.Sequence();

        float fadeOutDuration = 0.35f;
        seq.Append(whiteCircle.transform.DOScale(scaleTarget, 0.2f).SetEase(Ease.Flash));
        seq.Append(whiteCircle.GetComponent<SpriteRenderer>().DOFade(0, fadeOutDuration).SetEase(Ease.Flash));

        // Unscaled time keeps the flash running while the game is paused. The callback below runs
        // at 0.2 s, when the growth ends.
        seq.SetUpdate(true);

        // 只等畫面發白就好
        seq.InsertCallback(0.2f, () =>
        {
            if (onCompleteAction != null)
            {
                onCompleteAction();
            }
        });

        // 圓變白的動畫播完消失
        seq.OnComplete(() =>
        {
            whiteCircle.SetActive(false);            
        });
    }
}
