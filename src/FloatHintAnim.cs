/*
 * Shows a floating hint that flies along a path to a target, then counts down while pulsing, and
 * then fades out and destroys itself. StartAnim picks the paid mode or the video mode, wires the
 * click handler and starts the flight. When the flight completes, StartCountDown fades the ring in
 * and starts the heartbeat, and Update drains the ring over real time. StopAnim is reached by the
 * countdown ending, a click or the video closing, and it runs HideAnim. HideAnim destroys the
 * whole object, so each instance is shown only once.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Utils;

public class FloatHintAnim : MonoBehaviour
{
    [SerializeField] private GameObject container;
    [SerializeField] private Image countDownImage;
    [SerializeField] private Image innerImage;
    [SerializeField] private Image lightBgImage;
    [SerializeField] private Image hintImage;
    [SerializeField] private Text text;
    [SerializeField] private Text cointText;
    [SerializeField] private Image coinImage;
    [SerializeField] private RectTransform target;
    [SerializeField] private Button clickArea;
    [SerializeField] private GameObject particle;
    [SerializeField] private GameObject hintButton;
    [SerializeField] private Sprite videoSprite;
    [SerializeField] private Sprite coinSprite;

    /// <summary>
    /// Set only after the fade-in and the extra delay have finished, so Update leaves the ring
    /// alone during the flight and the fade-in.
    /// </summary>
    private bool countDownActive = false;
    private const float CountDownTime = 10f;
    private float startTime;
    private Sequence sequence;
    private Sequence heartSequence;
    private Action clickCallback;
    private bool isHintFree;
    private HintButtonAnim hintButtonAnim;

    private bool isBackToTopAnimStart = false;
    /// <summary>
    /// Records that the ad event listeners were added, so OnDestroy removes only listeners that
    /// this instance actually added.
    /// </summary>
    private bool isRegisterAd = false;
    /// <summary>
    /// Set once the ad is requested; it stops a second ad request and keeps the countdown's end
    /// from hiding the hint while the video runs.
    /// </summary>
    private bool isClickVideoBtn;
    private bool shownWatchADLoading;
    /// <summary>
    /// Set by OnVideoReward and read by OnVideoClosed; the reward event must arrive before the
    /// close event for the hint to be charged.
    /// </summary>
    private bool isRewarded;
    
    // Start is called before the first frame update
    void Start()
    {
        hintButtonAnim = hintButton.GetComponent<HintButtonAnim>();
    }

    private void OnDestroy() {
        if (isRegisterAd) {
            Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("THVideoRewarded", OnVideoReward);
            Reg.EventDispatcher.RemoveEventListener<AppEvent>("THVideoClosed", OnVideoClosed);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if (countDownActive)
        {
            // Uses realtimeSinceStartup, which ignores Time.timeScale, to match the tweens that
            // are set with SetUpdate(true).
            var time = Time.realtimeSinceStartup - startTime;
            // Counts down from 1 to 0 over CountDownTime; for example, 2.5 s after the start gives
            // (10 - 2.5) / 10 = 0.75.
            var fillAmount = (CountDownTime - time) / CountDownTime;
            if (fillAmount > 0)
            {
                countDownImage.fillAmount = fillAmount;
            }
            else
            {
                countDownImage.fillAmount = 0f;
                countDownActive = false;
                // While a video ad is open, OnVideoClosed stops the animation instead, so the hint
                // stays on screen until the player returns.
                if (!isClickVideoBtn)
                {
                    StopAnim();
                }
            }
        }
    }

    public void StopAnim()
    {
        if (sequence != null)
        {
            // Kills without completing, so the flight's OnComplete never schedules a countdown on
            // an object that is being hidden.
            sequence.Kill(false);
        }
        if (heartSequence != null)
        {
            heartSequence.Kill(false);
        }
        HideAnim();
    }

    public void StartAnim(bool isFree)
    {
        isHintFree = isFree;
        // Uses the video mode only for a paid hint whose ad reports it is loaded; otherwise the
        // button shows the coin price.
        if (!isFree && AppHintRewardAd.TopHint.IsLoadedWhenShow()) {
            isRegisterAd = true;
            coinImage.sprite = videoSprite;
            coinImage.SetNativeSize();
            cointText.text = "Free";
            clickArea.onClick.AddListener(OnVideoClicked);
            Reg.EventDispatcher.AddEventListener<AppEvent<string>>("THVideoRewarded", OnVideoReward);
            Reg.EventDispatcher.AddEventListener<AppEvent>("THVideoClosed", OnVideoClosed);
        } else {
            coinImage.sprite = coinSprite;
            cointText.text = "100";
            clickArea.onClick.AddListener(OnButtonClicked);            
        }

        container.SetActive(true);
        sequence = DOTween.Sequence();
        // The path runs from the current world position to the target's position, and both the
        // hint and a particle copy follow it for 1 s.
        var paths = GetMovePath.GetDiamondMovePath(gameObject.transform.position, target.position, ParticleMoveType.Circle).ToArray();
        sequence.Append(gameObject.transform.DOPath(paths, 1f, PathType.Linear, PathMode.Full3D));
        var particleStar = GetParticle(paths);
        sequence.Join(particleStar.transform.DOPath(paths, 1f, PathType.Linear, PathMode.Full3D));
        sequence.OnComplete(() =>
        {
            particleStar.SetActive(false);
            Destroy(particleStar);
            StartCountDown();
        });
        // If StopAnim kills the flight before it completes, OnComplete never runs, so this
        // callback destroys the particle copy instead.
        sequence.OnKill(() =>
        {
            Destroy(particleStar);
        });
        // True makes the sequence ignore Time.timeScale, so the hint still animates while the game
        // is paused or slowed.
        sequence.SetUpdate(true);
    }

    private GameObject GetParticle(Vector3[] partPath)
    {
        // The copy is created at the template's position and then moved to the template's parent,
        // so it travels on its own rather than with the template.
        GameObject go = Instantiate(particle, particle.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.SetParent(particle.transform.parent);
        go.SetActive(true);
        return go;
    }
    
    private void StartCountDown()
    {
        countDownImage.gameObject.SetActive(true);
        // Only one label is shown: the free text for a free hint, or the price text otherwise.
        // Each label is faded in the same way.
        text.gameObject.SetActive(isHintFree);
        cointText.gameObject.SetActive(!isHintFree);
        innerImage.gameObject.SetActive(true);
        UnityUtil.SetAlpha(countDownImage, 0);
        if (isHintFree) {
            UnityUtil.SetAlpha(text, 0);    
        } else {
            UnityUtil.SetAlpha(cointText, 0);
        }
        UnityUtil.SetAlpha(innerImage, 0);

        var countDownSeq = DOTween.Sequence();
        countDownSeq.Append(countDownImage.DOFade(1, 0.6f));
        if (isHintFree) {
            countDownSeq.Join(text.DOFade(1, 0.6f));
        } else {
            countDownSeq.Join(cointText.DOFade(1, 0.6f));
        }
        
        countDownSeq.Join(innerImage.DOFade(1, 0.6f));
        countDownSeq.OnComplete(() =>
        {
            // Waits 0.3 after the 0.6 s fade-in before the ring starts draining and the heartbeat
            // begins.
            Timer.Schedule(0.3f, () =>
            {
                startTime = Time.realtimeSinceStartup;
                countDownActive = true;
                StartHeartAnim();
            }, this);
        });
        countDownSeq.SetUpdate(true);
    }

    private void StartHeartAnim() {
        // Resets the scale first so that every beat grows from 1 to 1.1 and returns to 1.
        container.gameObject.transform.localScale = Vector3.one;        
        heartSequence = DOTween.Sequence();
        heartSequence.AppendInterval(0.4f);
        heartSequence.Append(container.gameObject.transform.DOScale(1.1f, 0.2f));
        heartSequence.Append(container.gameObject.transform.DOScale(1f, 0.2f));
        heartSequence.AppendInterval(0.1f);
        heartSequence.Append(container.gameObject.transform.DOScale(1.1f, 0.2f));
        heartSequence.Append(container.gameObject.transform.DOScale(1f, 0.2f));
        heartSequence.AppendInterval(0.1f);
        // A loop of -1 repeats the two-beat cycle forever; each cycle lasts 0.4 + 0.2 + 0.2 + 0.1
        // + 0.2 + 0.2 + 0.1 = 1.4 s.
        heartSequence.SetLoops(-1);
    }

    private void HideAnim()
    {
        var seq = DOTween.Sequence();
        seq.Append(countDownImage.DOFade(0, 0.4f));
        seq.Join(countDownImage.transform.DOScale(0.5f, 0.4f));
        
        seq.Join(innerImage.DOFade(0, 0.4f));
        seq.Join(innerImage.transform.DOScale(0.5f, 0.4f));
        
        seq.Join(lightBgImage.DOFade(0, 0.4f));
        seq.Join(lightBgImage.transform.DOScale(0.5f, 0.4f));
        
        // Fades only the parts that are shown for the current mode; the coin icon is included only
        // for a paid hint.
        if (isHintFree) {
            seq.Join(text.DOFade(0, 0.4f));
            seq.Join(text.transform.DOScale(0.5f, 0.4f));
        } else {
            seq.Join(cointText.DOFade(0, 0.4f));
            seq.Join(cointText.transform.DOScale(0.5f, 0.4f));
            
            seq.Join(coinImage.DOFade(0, 0.4f));
            seq.Join(coinImage.transform.DOScale(0.5f, 0.4f));
        }
        
        seq.Join(hintImage.DOFade(0, 0.4f));
        seq.Join(hintImage.transform.DOScale(0.5f, 0.4f));
        // Destroying the object ends the hint for good and triggers OnDestroy, which removes any
        // ad listeners.
        seq.OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
    
    public void RegisterClickListener(Action callback)
    {
        clickCallback = callback;
    }

    public void OnButtonClicked()
    {
        // Without a registered callback, a click does nothing and the hint stays until the
        // countdown ends.
        if (clickCallback != null)
        {
            clickCallback();
            StopAnim();
        }
    }

    private void StartLightAnim()
    {
        var seq = DOTween.Sequence();
        lightBgImage.gameObject.SetActive(true);
        seq.Append(lightBgImage.DOFade(0.2f, 0.6f));
        seq.AppendInterval(0.1f);
        seq.Append(lightBgImage.DOFade(1, 0.85f));
        seq.AppendInterval(0.1f);
        seq.Append(lightBgImage.DOFade(0.2f, 0.6f));
        seq.AppendInterval(0.1f);
        seq.Append(lightBgImage.DOFade(1, 0.85f));
        seq.AppendInterval(0.1f);
        seq.Append(lightBgImage.DOFade(0.2f, 0.6f));
        seq.SetLoops(-1);
    }
    
    private void OnVideoClicked() {
        // The guard stops a second ad request on a repeated click, and it also stops a new request
        // after a reward has been granted.
        if (isClickVideoBtn == false && isRewarded == false) {
            AppHintRewardAd.TopHint.ShowAd();
            isClickVideoBtn = true;
        }
    }
    
    private void OnVideoClosed(AppEvent evt) {
        // The hint is charged and the watch time is saved only when the reward event came before
        // the close. The hint is stopped in either case.
        if (isRewarded) {
            isRewarded = false;
            Reg.OnHintCost();
            CPlayerPrefs.SetInt("last_watch_video_ad_time", TimeUtil.GetCurentUnixTimeStamp());
            CPlayerPrefs.Save();
        }
        StopAnim();
    }

    private void OnVideoReward(AppEvent<string> evt) {
        isRewarded = true;
        UserStrategy.RecordVideoAdWatchTimes();
    }
}
