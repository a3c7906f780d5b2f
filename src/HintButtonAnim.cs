/*
 * Drops the hint button in from above the screen and then loops an attention animation on it.
 * After the 0.4 s slide and a 0.5 s pause, OnComplete builds one looping sequence. That sequence
 * has an optional bounce-and-shine, then a glow that fades up and down, then a damped wobble of
 * the icon, with pauses in between. Start must run first because it caches the shadow image and
 * the shadow's x position, which the loop uses. StopAnim kills whichever sequence is running and
 * hides the shadow.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HintButtonAnim : MonoBehaviour
{
    [SerializeField] private RectTransform hintButton;
    [SerializeField] private GameObject flashShadow;
    [SerializeField] private Image hintButtonLightBg;
    [SerializeField] private Image hintImage;
    [SerializeField] private Image coinImage;
    [SerializeField] private Image hintText;
    
    private Image flashShadowImage;
    /// <summary>
    /// Captured in Start; the shine moves the shadow from this x to its mirror value -x.
    /// </summary>
    private float startFlashShadowX;
    private float startFlashShadowY;
    private float endFlashShadowY;
    private float startScale;
    private Sequence seq;
    
    private float duration = 0.2f;
    private float delayTime = 0.05f;
    private float scaleValue = 1f;

    // Start is called before the first frame update
    void Start()
    {
        flashShadowImage = flashShadow.GetComponent<Image>();
        startFlashShadowX = flashShadow.transform.localPosition.x;
        startFlashShadowY = flashShadow.transform.localPosition.y;
        endFlashShadowY = -87;
    }

    public void StartAnim(bool isAddBulbShineAndShakeAnim) {
        // Places the button one full height plus 800 above its final position, so the slide-in
        // starts off screen.
        hintButton.anchoredPosition = new Vector2(hintButton.anchoredPosition.x, hintButton.sizeDelta.y + 800);
        // Kills any earlier slide or loop so that repeated calls do not leave two sequences
        // driving the same button.
        seq.Kill();
        // start with top
        seq = DOTween.Sequence().Append(hintButton.DOAnchorPosY(-205, 0.4f))
            .AppendInterval(0.5f).OnComplete(() =>
            {
                // Replaces the finished slide-in with the looping sequence; StopAnim kills
                // whatever seq currently holds.
                seq = DOTween.Sequence();
                
                Sequence quickPulseSeq = null;
                Sequence shineSeq = null;
                if (isAddBulbShineAndShakeAnim) {
                    // 晃动 
                    quickPulseSeq = DOTween.Sequence();
                    // A damped bounce whose overshoot and duration both shrink at each step, for
                    // example 1.1, then 0.97, then 1.02, and finally 1, over about 0.88 s in all.
                    quickPulseSeq.Append(hintButton.transform.DOScale(Vector3.one * 1.1f, 0.3f).SetEase(Ease.OutBack));
                    quickPulseSeq.Append(hintButton.transform.DOScale(Vector3.one * 0.97f, 0.2f));
                    quickPulseSeq.Append(hintButton.transform.DOScale(Vector3.one * 1.02f, 0.135f));
                    quickPulseSeq.Append(hintButton.transform.DOScale(Vector3.one * 0.987f, 0.09f));
                    quickPulseSeq.Append(hintButton.transform.DOScale(Vector3.one * 1.009f, 0.06f));
                    quickPulseSeq.Append(hintButton.transform.DOScale(Vector3.one * 0.994f, 0.04f));
                    quickPulseSeq.Append(hintButton.transform.DOScale(Vector3.one * 1.004f, 0.027f));
                    quickPulseSeq.Append(hintButton.transform.DOScale(Vector3.one * 0.998f, 0.018f));
                    quickPulseSeq.Append(hintButton.transform.DOScale(Vector3.one * 1f, 0.012f));
                    
                    var fadeSeq = DOTween.Sequence();
                    // A zero-length fade resets the shadow to transparent, so each shine flashes
                    // up to 0.6 alpha and back to 0 over 0.5 s.
                    fadeSeq.Append(flashShadowImage.DOFade(0, 0));
                    fadeSeq.Append(flashShadowImage.DOFade(0.6f, 0.25f).SetEase(Ease.InExpo));
                    fadeSeq.Append(flashShadowImage.DOFade(0f, 0.25f).SetEase(Ease.OutExpo));
                    
                    shineSeq = DOTween.Sequence();
                    // Moving to the negated start x sweeps the shadow across the button in 0.5 s
                    // while the flash fades in and out.
                    shineSeq.Append(flashShadow.transform.DOLocalMoveX(-startFlashShadowX, 0.5f, false));
                    shineSeq.Join(fadeSeq);
                }
                
                // scale up and shine
                var lightSeq = DOTween.Sequence();
                hintButtonLightBg.gameObject.SetActive(true);
                // Starts from alpha 0 so the first fade rises to 0.2. The full glow cycle then
                // lasts 3.9 s.
                UnityUtil.SetAlpha(hintButtonLightBg, 0);
                lightSeq.Append(hintButtonLightBg.DOFade(0.2f, 0.6f));
                lightSeq.AppendInterval(0.1f);
                lightSeq.Append(hintButtonLightBg.DOFade(1, 0.85f));
                lightSeq.AppendInterval(0.1f);
                lightSeq.Append(hintButtonLightBg.DOFade(0.2f, 0.6f));
                lightSeq.AppendInterval(0.1f);
                lightSeq.Append(hintButtonLightBg.DOFade(1, 0.85f));
                lightSeq.AppendInterval(0.1f);
                lightSeq.Append(hintButtonLightBg.DOFade(0.2f, 0.6f));

                var rotateSeq = DOTween.Sequence();
                // Each swing is smaller than the one before (30, -24, 18, -12 and then 0 degrees),
                // and each takes 0.2 s.
                rotateSeq.Append(hintImage.transform.DOLocalRotate(new Vector3(0, 0, 30), 0.2f));
                rotateSeq.Append(hintImage.transform.DOLocalRotate(new Vector3(0, 0, -24), 0.2f));
                rotateSeq.Append(hintImage.transform.DOLocalRotate(new Vector3(0, 0, 18), 0.2f));
                rotateSeq.Append(hintImage.transform.DOLocalRotate(new Vector3(0, 0, -12), 0.2f));
                rotateSeq.Append(hintImage.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f));
                
                // The bounce and the shine are added only when the caller asked for them; the glow
                // and the wobble always run.
                if (isAddBulbShineAndShakeAnim) {
                    seq.Append(quickPulseSeq);
                    seq.Join(shineSeq.SetDelay(0.2f));
                    seq.AppendInterval(0.45f);
                }
                
                seq.Append(lightSeq);
                seq.AppendInterval(0.5f);
                seq.Append(rotateSeq);
                seq.AppendInterval(1f);
                // Loops forever and ignores Time.timeScale; it runs until StopAnim or a new
                // StartAnim kills it.
                seq.SetLoops(-1);
                seq.SetUpdate(true);
            });
    }

    public void ShowCoin(bool isShowCoin) {
        coinImage.gameObject.SetActive(isShowCoin);
        hintText.gameObject.SetActive(!isShowCoin);
    }
    
    public void StopAnim() {
        if (seq != null) {
            seq.Kill(false);
            flashShadow.gameObject.SetActive(false);
        }
    }
}
