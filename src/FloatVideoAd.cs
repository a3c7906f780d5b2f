/*
 * Shows a floating video ad card for another app, choosing at random an offer from the Android
 * bridge whose package is not installed. The card is shown only after two things, in either order:
 * video preparation and a call to ShowAtRandomPosition. Whichever comes second triggers
 * ShowWithAnim, which pops the card in and starts a looping shake. The download callback only sets
 * flags, which Update polls to load the video once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Root of the offer JSON; JsonUtility maps keys to fields by name, so these field names must match
/// the JSON keys.
/// </summary>
[System.Serializable]
public class TransferFlowAd
{
    public AdContent[] offers;
}
[System.Serializable]
public class AdContent
{
    public int priority;
    public int appId;
    public int adType;
    public string pkg;
    public string iconUrl;
    public string videoUrl;
    public string imgUrl;
    public string indexImgUrl;
    public string title;
    public string desc;
    public string callToAction;
    public string link;
}

public class FloatVideoAd : MonoBehaviour
{
    [SerializeField]
    VideoPlayer videoPlayer;
    [SerializeField]
    RawImage videoView;
    [SerializeField]
    Button callToAction;
    [SerializeField]
    Text callToActionTxt;
    [SerializeField]
    Text title;

    /// <summary>
    /// Event category and action names passed to PlatformUtils.ReportEvent.
    /// </summary>
    static public string CATE = "ig_float_ads";
    static public string ACT_DOWNLOAD_VIDEO = "download_video";
    static public string ACT_DOWNLOAD_VIDEO_SUCCESS = "download_video_success";
    static public string ACT_SHOW = "need_show";
    static public string ACT_PLAY = "play_video";
    static public string ACT_CLICK = "click";

    bool isShowAd = false;
    AdContent adContent;
    bool isPrepared = false;
    GameObject[] floatVideoAdPositions;
    List<AdContent> randomedList = new List<AdContent>();
    /// <summary>
    /// Download-to-player handoff: the download callback sets isLocalFileDownloaded and
    /// isDownloadCurrently, and Update sets isLoadedVideoOnPlayer so loading happens once.
    /// </summary>
    bool isLocalFileDownloaded = false;
    bool isLoadedVideoOnPlayer = false;
    bool isDownloadCurrently = false;
    /// <summary>
    /// Tilt chosen in ShowWithAnim and reused by ShakeAnim as the resting angle.
    /// </summary>
    float rotation;
    
    /// <summary>
    /// Returns null when UserStrategy disallows float ads or the prefab is not found.
    /// </summary>
    static public GameObject createObject(GameObject container)
    {
        
        if (UserStrategy.IsShowFloatAd()) {

            GameObject prefab = Resources.Load<GameObject>("Prefabs/Ads/FloatVideoAd");

            if (prefab != null)
            {
                GameObject go = Instantiate<GameObject>(prefab, container.transform);

                return go;
            }
        }

        return null;
    }

    void Awake()
    {
        gameObject.SetActive(true);
        // Stays active but at zero scale, so it is invisible until ShowWithAnim scales it up.
        gameObject.transform.localScale = Vector3.zero;
        string adJson = AndroidAdBridge.Instance.GetTransferFlowAds();
        if (!string.IsNullOrEmpty(adJson)) {
            TransferFlowAd transferFlowAd = JsonUtility.FromJson<TransferFlowAd>(adJson);
            if (transferFlowAd != null) {
                if (transferFlowAd.offers != null && transferFlowAd.offers.Length > 0) {
                    // Leaves adContent null when every offer's app is installed, and Start then
                    // deactivates the object.
                    adContent = randomAdContent(transferFlowAd.offers);
                }
            }
        }
    }

    void Start()
    {

        if (adContent == null)
        {
            gameObject.SetActive(false);
            return;
        }

        DownloadManager downloadManager = new DownloadManager();
        // start downloading
        downloadManager.DownloadFile(adContent.videoUrl, OnDownloadCompleted);

        title.text = adContent.title;
        callToActionTxt.text = adContent.callToAction;
    }

    void Update()
    {
        

        // isLoadedVideoOnPlayer is set before loading so later frames skip this block.
        if (isLocalFileDownloaded && !isLoadedVideoOnPlayer)
        {
            isLoadedVideoOnPlayer = true;

            LoadVideoOnPlayer();

            // The success event is reported only when the callback's argument was true.
            if (isDownloadCurrently)
            {
                isDownloadCurrently = false;
                PlatformUtils.ReportEvent(CATE, ACT_DOWNLOAD_VIDEO_SUCCESS, string.Empty);
            }
        } 
    }

    void LoadVideoOnPlayer()
    {
        // A 360x360 render texture with a 16-bit depth buffer, shown through the RawImage and
        // released in OnDestroy.
        videoPlayer.targetTexture = new RenderTexture(360, 360, 16);
        videoView.texture = videoPlayer.targetTexture;

        videoPlayer.url = DownloadManager.GetLocalFile(adContent.videoUrl);

        videoPlayer.prepareCompleted += OnVideoPrepared;
        videoPlayer.loopPointReached += OnEndReached;
        videoPlayer.isLooping = true;
        videoPlayer.Prepare();
    }


    void OnDestroy()
    {
        videoPlayer.prepareCompleted -= OnVideoPrepared;
        videoPlayer.loopPointReached -= OnEndReached;
        if (isLoadedVideoOnPlayer)
        {
            videoPlayer.targetTexture.Release();
        }
    }

    void OnDownloadCompleted(bool isDownload)
    {
        isLocalFileDownloaded = true;
        isDownloadCurrently = isDownload;
    }

    void OnVideoPrepared(VideoPlayer player)
    {

        isPrepared = true;

        // If ShowAtRandomPosition has not been called yet, showing is left to it.
        if (floatVideoAdPositions != null)
        {
            ShowWithAnim();
        }
    }

    public void ShowAtRandomPosition(GameObject[] floatVideoAdPositions)
    {
        this.floatVideoAdPositions = floatVideoAdPositions;

        int index = Random.Range(0, floatVideoAdPositions.Length);

        GameObject position = floatVideoAdPositions[index];

        transform.position = position.transform.position;

        // When the video is already prepared, the card shows after 0.1 s; otherwise
        // OnVideoPrepared shows it later.
        if (isPrepared)
        {
            Timer.Schedule(0.1f, () => { ShowWithAnim(); }, this);
        }

        PlatformUtils.ReportEvent(CATE, ACT_SHOW, string.Empty);
    }

    void OnEndReached(VideoPlayer player)
    {

    }

    void ResumePlaying()
    {
        videoPlayer.Play();
    }

    void ShowWithAnim()
    {
        // Starts at 0.002 scale and transparent, then over 0.35 s grows to 0.01, fades in and
        // tilts to 8 or -8 degrees.
        gameObject.transform.localScale = Vector3.one / 5 / 100;

        var canvasGroup = gameObject.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;

        var duration = 0.35f;

        rotation = Random.Range(0, 2) == 0 ? 8 : -8;

        var sequence = DOTween.Sequence();
        sequence.Append(transform.DOScale(0.01f, duration).SetEase(Ease.OutQuart));
        sequence.Join(canvasGroup.DOFade(1.0f, duration).SetEase(Ease.OutQuart));
        sequence.Join(transform.DOLocalRotate(new Vector3(0, 0, rotation), duration).SetEase(Ease.OutQuart));

        // Playback begins only after the pop-in, followed by the looping shake.
        sequence.OnComplete(() => {
            ResumePlaying();
            ShakeAnim();
        });

        sequence.SetUpdate(true);

        PlatformUtils.ReportEvent(CATE, ACT_PLAY, string.Empty);
    }


    void ShakeAnim()
    {
        // With rotation 8 the swings go to -11.2, 8.96, -6.72 and 5.6 degrees, then back to 8;
        // with the 1 s pause each loop lasts 1.76 s and repeats forever on unscaled time.
        float angleOffset = rotation * 1.4f;

        var sequence = DOTween.Sequence();
        sequence.AppendInterval(1);
        sequence.Append(transform.DOLocalRotate(new Vector3(0, 0, -angleOffset), 0.10f));
        sequence.Append(transform.DOLocalRotate(new Vector3(0, 0, angleOffset * 0.8f), 0.12f));
        sequence.Append(transform.DOLocalRotate(new Vector3(0, 0, -angleOffset * 0.6f), 0.16f));
        sequence.Append(transform.DOLocalRotate(new Vector3(0, 0, angleOffset * 0.5f), 0.18f));
        sequence.Append(transform.DOLocalRotate(new Vector3(0, 0, rotation), 0.20f));

        sequence.SetLoops(-1);
        sequence.SetUpdate(true);
    }

    AdContent randomAdContent(AdContent[] adContents)
    {
        // Returns null once every offer has been drawn at least once; randomedList records each
        // offer only once however often it is drawn.
        if (randomedList.Count == adContents.Length)
        {
            return null;
        }

        int index = Random.RandomRange(0, adContents.Length);

        AdContent adContent = adContents[index];

        if (!randomedList.Contains(adContent))
        {
            randomedList.Add(adContent);
        }

        // An offer whose app is installed is skipped by drawing again, so with every app installed
        // the recursion ends in the null above.
        if (PlatformUtils.IsAppInstalled(adContent.pkg)) {
            return randomAdContent(adContents);
        }

        return adContent;
    }

    public void OnAdClick()
    {
        // Opens the store by package name, reports the click, and logs the appId as a string.
        PlatformUtils.OpenInMarket(adContent.pkg);
        PlatformUtils.ReportEvent(CATE, ACT_CLICK, string.Empty);
        PlatformUtils.TrackTrVideoAdClickLog(string.Format("{0}", adContent.appId), adContent.pkg);
    }

    string GetTestAds()
    {
        return "{\"offers\":[{\"priority\":1,\"appId\":172,\"adType\":2,\"pkg\":\"com.physics.sim.game.cat\",\"iconUrl\":\"http:\\/\\/promo.example\\/img\\/172_icon.png\",\"videoUrl\":\"http:\\/\\/promo.example\\/video\\/36949049_192933011374435_6835209510403308741_n.mp4\",\"imgUrl\":\"\",\"indexImgUrl\":\"\",\"title\":\"Hello Cats\",\"desc\":\"Free Funny Puzzle Game for Android\",\"callToAction\":\"Play Now\",\"link\":\"market:\\/\\/details?id=com.physics.sim.game.cat&referrer=utm_source%3Dtrans%26utm_medium%3Dcpa%26utm_term%3DCats%26utm_content%3Dlogolink%26utm_campaign%3D172-ALL-ALL-0831-online-v1\"}]}";
    }
}
