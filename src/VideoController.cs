/*
 * Connects the rewarded-ad instances held in AppHintRewardAd's static members to the game's event
 * dispatcher. Setup assigns four callbacks to each ad, and each callback dispatches an event name
 * belonging to that ad. The rewarded callback also calls CPlayerPrefs.AddRewardTimes. TryLookVideo
 * and IsLoaded let callers show an ad only when it reports being loaded, and OnDestroy sets the
 * callbacks back to null. The static constructor creates one shared instance and exposes it as
 * Instance.
 */
using System;
using UnityEngine;

public class VideoController
{
    /// <summary>
    /// Runs once before the type is first used, so Instance is set before any caller reads it.
    /// </summary>
    static VideoController()
    {
        Instance = new VideoController();
    }

    public VideoController()
    {
    }

    public static VideoController Instance { get; private set; }

    /// <summary>
    /// Needs the AppHintRewardAd members to exist already, because Init dereferences each one.
    /// Callbacks are assigned, not added, so calling Setup again replaces them and does not make
    /// events dispatch twice.
    /// </summary>
    public void Setup()
    {
        Init(AppHintRewardAd.LoginReward, "loginVideoLoaded", "loginVideoRewarded", "loginVideoClosed", "loginVideoClicked");
        Init(AppHintRewardAd.Double, "doubleVideoLoaded", "doubleVideoRewarded", "doubleVideoClosed", "doubleVideoClicked");
        Init(AppHintRewardAd.GetInk, "getInkVideoLoaded", "getInkVideoRewarded", "getInkVideoClosed", "getInkVideoClicked");
        Init(AppHintRewardAd.GiftInk, "giftVideoLoaded", "giftVideoRewarded", "giftVideoClosed", "giftVideoClicked");
        Init(AppHintRewardAd.Hint, "hintVideoLoaded", "hintVideoRewarded", "hintVideoClosed", "hintVideoClicked");
        Init(AppHintRewardAd.SupplyInk, "supplyInkVideoLoaded", "supplyInkVideoRewarded", "supplyInkVideoClosed", "supplyInkVideoClicked");
        Init(AppHintRewardAd.ChallengeMode, "challengeVideoLoaded", "challengeVideoRewarded", "challengeVideoClosed", "challengeVideoClicked");
        Init(AppHintRewardAd.InkBottlesShop, "inkBottlesShopVideoLoaded", "inkBottlesShopVideoRewarded", "inkBottlesShopVideoClosed", "inkBottlesShopVideoClicked");
        Init(AppHintRewardAd.LuckySpin, "luckySpinVideoLoaded", "luckySpinVideoRewarded", "luckySpinVideoClosed", "luckySpinVideoClicked");
        Init(AppHintRewardAd.ChapterReward, "chapterRewardVideoLoaded", "chapterRewardVideoRewarded", "chapterRewardVideoClosed", "chapterRewardVideoClicked");
        Init(AppHintRewardAd.Hint3Fail, "hint3failVideoLoaded", "hint3failVideoRewarded", "hint3failVideoClosed", "hint3failVideoClicked");
        Init(AppHintRewardAd.ChallengeContinue, "challengeContinueVideoLoaded", "challengeContinueVideoRewarded", "challengeContinueVideoClosed", "challengeContinueVideoClicked");
        Init(AppHintRewardAd.ChallengeContinue2, "challengeContinue2VideoLoaded", "challengeContinue2VideoRewarded", "challengeContinue2VideoClosed", "challengeContinue2VideoClicked");
        Init(AppHintRewardAd.ChallengeReward, "challengeRewardVideoLoaded", "challengeRewardVideoRewarded", "challengeRewardVideoClosed", "challengeRewardVideoClicked");
        Init(AppHintRewardAd.PlayingFreeCoins, "playingFreeCoinsVideoLoaded", "playingFreeCoinsVideoRewarded", "playingFreeCoinsVideoClosed", "playingFreeCoinsVideoClicked");
        Init(AppHintRewardAd.WatchCommunity, "watchCommunityVideoLoaded", "watchCommunityVideoRewarded", "watchCommunityVideoClosed", "watchCommunityVideoClicked");
        Init(AppHintRewardAd.NoAds, "NoAdsVideoLoaded", "NoAdsVideoRewarded", "NoAdsVideoClosed", "NoAdsVideoClicked");
        Init(AppHintRewardAd.FloatLuckySpin, "FLSVideoLoaded", "FLSVideoRewarded", "FLSVideoClosed", "FLSVideoClicked");
        Init(AppHintRewardAd.FreeCoins, "FCVideoLoaded", "FCVideoRewarded", "FCVideoClosed", "FCVideoClicked");
        Init(AppHintRewardAd.FloatHint, "FHVideoLoaded", "FHVideoRewarded", "FHVideoClosed", "FHVideoClicked");
        Init(AppHintRewardAd.Boost, "BoostVideoLoaded", "BoostVideoRewarded", "BoostVideoClosed", "BoostVideoClicked");
        Init(AppHintRewardAd.FloatPig, "FPVideoLoaded", "FPVideoRewarded", "FPVideoClosed", "FPVideoClicked");
        Init(AppHintRewardAd.TopHint, "THVideoLoaded", "THVideoRewarded", "THVideoClosed", "THVideoClicked");
        Init(AppHintRewardAd.ScratchCard, "SCVideoLoaded", "SCVideoRewarded", "SCVideoClosed", "SCVideoClicked");
        Init(AppHintRewardAd.SkipLevel, "SKLVideoLoaded", "SKLVideoRewarded", "SKLVideoClosed", "SKLVideoClicked");
    }

    /// <summary>
    /// Returns true only when the ad reported itself loaded and ShowAd was called. A false result
    /// means nothing was shown, and that includes a null ad.
    /// </summary>
    public bool TryLookVideo(AppHintRewardAd instance)
    {
        bool isSuccess = false;
        if (IsLoaded(instance))
        {
            isSuccess = true;
            instance.ShowAd();
        }
        return isSuccess;
    }

    /// <summary>
    /// A null ad counts as not loaded. Otherwise the answer comes from IsLoadedWhenShow.
    /// </summary>
    public bool IsLoaded(AppHintRewardAd instance)
    {
        bool isLoaded = false;
        if(instance != null)
        {
            isLoaded = instance.IsLoadedWhenShow();
        }
        return isLoaded;
    }

    /// <summary>
    /// Sets the callbacks of each listed ad to null through the Destroy overload below. After that,
    /// those ads' events no longer reach the dispatcher.
    /// </summary>
    void OnDestroy()
    {
        Destroy(AppHintRewardAd.LoginReward);
        Destroy(AppHintRewardAd.Double);
        Destroy(AppHintRewardAd.GetInk);
        Destroy(AppHintRewardAd.GiftInk);
        Destroy(AppHintRewardAd.Hint);
        Destroy(AppHintRewardAd.SupplyInk);
        Destroy(AppHintRewardAd.ChallengeMode);
        Destroy(AppHintRewardAd.InkBottlesShop);
        Destroy(AppHintRewardAd.LuckySpin);
        Destroy(AppHintRewardAd.ChapterReward);
        Destroy(AppHintRewardAd.Hint3Fail);
        Destroy(AppHintRewardAd.ChallengeContinue);
        Destroy(AppHintRewardAd.ChallengeContinue2);
        Destroy(AppHintRewardAd.ChallengeReward);
        Destroy(AppHintRewardAd.PlayingFreeCoins);
        Destroy(AppHintRewardAd.WatchCommunity);
        Destroy(AppHintRewardAd.NoAds);
        Destroy(AppHintRewardAd.FloatLuckySpin);
        Destroy(AppHintRewardAd.FreeCoins);
        Destroy(AppHintRewardAd.Boost);
        Destroy(AppHintRewardAd.TopHint);
        Destroy(AppHintRewardAd.ScratchCard);
        Destroy(AppHintRewardAd.SkipLevel);
    }

    /// <summary>
    /// Each lambda captures its event-name parameter, so every ad dispatches its own names. Loaded,
    /// closed and clicked dispatch with no data. Rewarded first dispatches with an empty string and
    /// then records the reward through CPlayerPrefs.AddRewardTimes.
    /// </summary>
    void Init(AppHintRewardAd obj,string video_loaded, string video_rewarded, string video_closed, string video_clicked)
    {
        obj.OnVideoLoaded = () =>
        {
            Reg.EventDispatcher.DispatchEvent(video_loaded);
        };
        obj.OnVideoRewarded = () =>
        {
            Reg.EventDispatcher.DispatchEventWith(video_rewarded, string.Empty);
            CPlayerPrefs.AddRewardTimes();
        };
        obj.OnVideoClosed = () =>
        {
            Reg.EventDispatcher.DispatchEvent(video_closed);
        };
        obj.OnVideoClicked = () =>
        {
            Reg.EventDispatcher.DispatchEvent(video_clicked);
        };
    }

    /// <summary>
    /// Clears all four callbacks on one ad. A later Init call on that ad wires them up again.
    /// </summary>
    void Destroy(AppHintRewardAd obj)
    {
        obj.OnVideoLoaded = null;
        obj.OnVideoRewarded = null;
        obj.OnVideoClosed = null;
        obj.OnVideoClicked = null;
    }
}
