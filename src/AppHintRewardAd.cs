/*
 * Wraps each rewarded-video placement as an object keyed by an integer view id, and routes the
 * native ad events for that id to assignable callbacks. A static constructor creates one shared
 * instance per placement. RegisterAllAdCallbacks must then be called with the bridge so that each
 * instance subscribes its loaded, rewarded, clicked, failure and closed handlers. Load, readiness
 * and show requests are forwarded to the bridge singleton by view id.
 */
using System;
using UnityEngine.Events;

public class AppHintRewardAd
{
    /// <summary>
    /// Shared placement instances, each assigned once in the static constructor; the private
    /// setters stop callers from replacing them, so callbacks set on one stay tied to the id it was
    /// registered under.
    /// </summary>
    public static AppHintRewardAd LoginReward { get; private set; }
    public static AppHintRewardAd Double { get; private set; }
    public static AppHintRewardAd GetInk { get; private set; }
    public static AppHintRewardAd GiftInk { get; private set; }
    public static AppHintRewardAd Hint { get; private set; }
    public static AppHintRewardAd SupplyInk { get; private set; }
    public static AppHintRewardAd ChallengeMode { get; private set; }
    public static AppHintRewardAd InkBottlesShop { get; private set; }
    public static AppHintRewardAd LuckySpin { get; private set; }
    public static AppHintRewardAd ChapterReward { get; private set; }
    public static AppHintRewardAd Hint3Fail { get; private set; }
    public static AppHintRewardAd ChallengeContinue { get; private set; }
    public static AppHintRewardAd ChallengeContinue2 { get; private set; }
    public static AppHintRewardAd ChallengeReward { get; private set; }
    public static AppHintRewardAd PlayingFreeCoins { get; private set; }
    public static AppHintRewardAd WatchCommunity { get; private set; }
    public static AppHintRewardAd NoAds { get; private set; }
    public static AppHintRewardAd FloatLuckySpin { get; private set; }
    public static AppHintRewardAd FreeCoins { get; private set; }
    public static AppHintRewardAd FloatHint { get; private set; }
    public static AppHintRewardAd Boost { get; private set; }
    public static AppHintRewardAd FloatPig { get; private set; }
    public static AppHintRewardAd TopHint { get; private set; }
    public static AppHintRewardAd ScratchCard { get; private set; }
    public static AppHintRewardAd SkipLevel { get; private set; }


    /// <summary>
    /// Gives each of the 25 placements its own view id; no two ids repeat, so bridge events for one
    /// id reach only one instance.
    /// </summary>
    static AppHintRewardAd()
    {
        LoginReward = new AppHintRewardAd(27);
        Double = new AppHintRewardAd(7);
        GetInk = new AppHintRewardAd(3);
        GiftInk = new AppHintRewardAd(4);
        Hint = new AppHintRewardAd(5);
        SupplyInk = new AppHintRewardAd(6);
        ChallengeMode = new AppHintRewardAd(8);
        InkBottlesShop = new AppHintRewardAd(21);
        LuckySpin = new AppHintRewardAd(10);
        ChapterReward = new AppHintRewardAd(11);
        Hint3Fail = new AppHintRewardAd(12);
        ChallengeContinue = new AppHintRewardAd(13);
        ChallengeContinue2 = new AppHintRewardAd(19);
        ChallengeReward = new AppHintRewardAd(16);
        PlayingFreeCoins = new AppHintRewardAd(14);
        WatchCommunity = new AppHintRewardAd(17);
        NoAds = new AppHintRewardAd(20);
        FloatLuckySpin = new AppHintRewardAd(22);
        FreeCoins = new AppHintRewardAd(23);
        FloatHint = new AppHintRewardAd(24);
        Boost = new AppHintRewardAd(29);
        FloatPig = new AppHintRewardAd(28);
        TopHint = new AppHintRewardAd(30);
        ScratchCard = new AppHintRewardAd(31);
        SkipLevel = new AppHintRewardAd(32);
    }


    /// <summary>
    /// The view id is the only key used when talking to the bridge; instances built here directly
    /// are not in the RegisterAllAdCallbacks list and get no events from it.
    /// </summary>
    public AppHintRewardAd(int viewId)
    {
        ViewId = viewId;
    }

    /// <summary>
    /// Optional handlers; each is checked for null before it is invoked, so leaving one unset just
    /// ignores that event.
    /// </summary>
    public Action OnVideoLoaded { get; set; }
    public Action OnVideoRewarded { get; set; }
    public Action OnVideoClosed { get; set; }
    public Action OnVideoClicked { get; set; }
    public Action OnVideoFailure { get; set; }

    public int ViewId { get; private set; }


    /// <summary>
    /// Must run after the bridge exists and before ad events are expected, otherwise the handlers
    /// on these instances are never invoked.
    /// </summary>
    public static void RegisterAllAdCallbacks(AndroidAdBridge adBridge)
    {
        // Lists every static instance; a new placement property must also be added here or its
        // callbacks are never wired.
        AppHintRewardAd[] allAdUnits = new[] {
            LoginReward,
            Double,
            GetInk,
            GiftInk,
            Hint,
            SupplyInk,
            ChallengeMode,
            InkBottlesShop,
            LuckySpin,
            ChapterReward,
            Hint3Fail,
            ChallengeContinue,
            ChallengeContinue2,
            ChallengeReward,
            PlayingFreeCoins,
            WatchCommunity,
            NoAds,
            FloatLuckySpin,
            FreeCoins,
            FloatHint,
            Boost,
            FloatPig,
            TopHint,
            ScratchCard,
            SkipLevel,
        };

        foreach (AppHintRewardAd ad in allAdUnits) {
            ad.RegisterCallbacks(adBridge);
        }
    }

    private void RegisterCallbacks(AndroidAdBridge adBridge)
    {
        // Each registration wraps the handler in a lambda that reads the property when the event
        // fires, so handlers assigned after registration still take effect.
        adBridge.RegisterAdLoaded(ViewId, () => {
            if (OnVideoLoaded != null) {
                OnVideoLoaded();
            }
        });

        adBridge.RegisterAdRewarded(ViewId, () => {
            if (OnVideoRewarded != null) {
                OnVideoRewarded();
            }
        });

        adBridge.RegisterAdClicked(ViewId, () => {
            if (OnVideoClicked != null) {
                OnVideoClicked();
            }
        });

        adBridge.RegisterAdFailure(ViewId, () => {
            if (OnVideoFailure != null) {
                OnVideoFailure();
            }
        });

        // Closing runs the user handler first, then may start loading the next ad for the same id
        // so it is ready for the next show.
        adBridge.RegisterAdClosed(ViewId, () => {
            if (OnVideoClosed != null) {
                OnVideoClosed();
            }

            // The bridge singleton decides per view id whether to reload; this class keeps no such
            // setting itself.
            if (AndroidAdBridge.Instance.IsLoadAdOnVideoClose(ViewId)) {
                adBridge.LoadAd(ViewId);
            }
        });
    }

    /// <summary>
    /// 加载视频广告
    /// </summary>
    public void LoadAd()
    {
        // Goes through the singleton rather than the bridge passed to RegisterAllAdCallbacks, and
        // unlike AppInterstialAd it does not check ad-free status.
        AndroidAdBridge.Instance.LoadAd(ViewId);
    }

    /// <summary>
    /// 标记广告是否已加载
    /// </summary>
    public bool IsLoaded()
    {
        return AndroidAdBridge.Instance.IsAdLoaded(ViewId);
    }

    /// <summary>
    /// 展示广告之前调用。标记广告是否已加载。
    /// </summary>
    public bool IsLoadedWhenShow()
    {
        // A separate bridge query meant for the moment just before ShowAd; IsLoaded is the general
        // state check.
        return AndroidAdBridge.Instance.IsAdLoadedWhenShow(ViewId);
    }

    /// <summary>
    /// 在点击事件中调用。
    /// 展示唯一条件：已预加载
    /// </summary>
    public void ShowAd()
    {
        // Does not check load state itself; callers should test IsLoadedWhenShow first, since a
        // preloaded ad is the only condition for showing.
        AndroidAdBridge.Instance.ShowAd(ViewId);
    }


}
