/*
 * Shows a floating free-coins gift button: StartAnim slides the container in and hooks up the
 * click, and then a looping shake draws attention to the box. Every frame RefreshUI checks the
 * free-coins timer. While the timer runs, the shake stops and a countdown shows; once it ends, the
 * countdown hides and the shake restarts. The sequence field also marks that StartAnim has run,
 * since the shake only restarts once it is set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FloatCoinGift : MonoBehaviour {
    [SerializeField] private RectTransform containerTransform;
    [SerializeField] private Button button;
    [SerializeField] private RectTransform giftBoxRectTransform;
    [SerializeField] private Text countDownText;

    /// <summary>
    /// Slide-in tween; null until StartAnim runs.
    /// </summary>
    private Sequence sequence;
    /// <summary>
    /// Looping shake, killed and rebuilt as the free-coins timer turns on and off.
    /// </summary>
    private Sequence shakeSequence;

    private void Start() {
        RefreshUI();
    }

    private void Update() {
        RefreshUI();
    }

    private void RefreshUI() {
        if (!UserStrategy.IsShowFloatCoin()) {
            return;
        }

        if (CPlayerPrefs.IsInFreeCoinsTime()) {
            StopShakeAnim();
            countDownText.gameObject.SetActive(true);
            countDownText.text = CPlayerPrefs.GetFreeCoinsClockTimeLeft();
        } else {
            countDownText.gameObject.SetActive(false);
            // Not playing means the slide-in has finished. StartShakeAnim ignores calls while a
            // shake is running, so calling it each frame adds no duplicates.
            if (sequence != null && !sequence.IsPlaying()) {
                StartShakeAnim();
            }
        }
    }

    public void StartAnim() {
        button.onClick.AddListener(OnButtonClick);
        sequence = DOTween.Sequence();
        float originX = containerTransform.anchoredPosition.x;
        // Moves right by the container's own width over 0.2 s after a 0.5 s pause; for example, x
        // 100 with width 200 ends at 300.
        float deltaX = containerTransform.sizeDelta.x;

        sequence.AppendInterval(0.5f);
        sequence.Append(containerTransform.DOAnchorPosX(originX + deltaX, 0.2f).SetEase(Ease.OutQuart)).OnComplete(() => {
            StartShakeAnim();
        });
    }

    private void StartShakeAnim() {
        if (CPlayerPrefs.IsInFreeCoinsTime()) {
            return;
        }

        if (shakeSequence != null && shakeSequence.IsPlaying()) {
            return;
        }
        shakeSequence = DOTween.Sequence();
        float delay = 1;
        float rotationTime = 0.2f;
        shakeSequence.AppendInterval(delay);
        shakeSequence.Append(giftBoxRectTransform.DOLocalRotate(new Vector3(0, 0, 30), rotationTime));
        shakeSequence.Append(giftBoxRectTransform.DOLocalRotate(new Vector3(0, 0, -24), rotationTime));
        shakeSequence.Append(giftBoxRectTransform.DOLocalRotate(new Vector3(0, 0, 18), rotationTime));
        shakeSequence.Append(giftBoxRectTransform.DOLocalRotate(new Vector3(0, 0, -12), rotationTime));
        shakeSequence.Append(giftBoxRectTransform.DOLocalRotate(new Vector3(0, 0, 0), rotationTime));
        // Each loop is a 1 s pause plus five 0.2 s swings of shrinking angle, 2 s in all, and it
        // repeats without end.
        shakeSequence.SetLoops(-1);
        // Runs on unscaled time, so the shake still plays when timescale is 0.
        shakeSequence.SetUpdate(true);
    }

    private void StopShakeAnim() {
        if (shakeSequence != null) {
            shakeSequence.Kill();

            if (giftBoxRectTransform) {
                // Killing leaves the box at whatever angle it had reached, so it is set upright
                // here.
                giftBoxRectTransform.rotation = Quaternion.identity;
            }
        }
    }

    private void OnButtonClick() {
        DialogUtil.ShowDialog("FreeCoinsGiftDialog");
        PlatformUtils.ReportRealTimeEvent("bonus", "float_click", string.Empty);
        UserBehaviorUtil.TrackUserBehavior("home", "coin_gift", false);
    }

    private void StopAnim() {
        if (sequence != null) {
            sequence.Kill();
        }
    }
}
