/// <summary>
/// 插屏广告，视频播放完，看不了奖励。
/// </summary>
public class AppInterstialAd
{
    /// <summary>
    /// Skips loading for ad-free users and for users with the superior bundle or weekly
    /// subscription, so no interstitial is fetched for them.
    /// </summary>
    public static void LoadAd(int viewId)
    {
        if (PlatformUtils.IsAdFreeUser()
            || PlatformUtils.IsSuperiorBundleUnlocked()
            || PlatformUtils.IsWeeklySubscribeUnlocked()) {
            return;
        }

        AndroidAdBridge.Instance.LoadAd(viewId);
    }

    public static void ShowAd(int viewId)
    {
        // Repeats the entitlement check so a show is suppressed even if an ad was loaded before
        // the user's status changed.
        if (PlatformUtils.IsAdFreeUser()
            || PlatformUtils.IsSuperiorBundleUnlocked()
            || PlatformUtils.IsWeeklySubscribeUnlocked()) {
            return;
        }

        AndroidAdBridge.Instance.ShowAd(viewId);
    }

    /// <summary>
    /// 一般做展示倒计时使用
    /// </summary>
    public static bool isAdLoaded(int viewId) {
        // Returns false instead of the bridge state for entitled users, so a countdown driven by
        // this never starts for them.
        if (PlatformUtils.IsAdFreeUser()
            || PlatformUtils.IsSuperiorBundleUnlocked()
            || PlatformUtils.IsWeeklySubscribeUnlocked()) {
            return false;
        }

        return AndroidAdBridge.Instance.IsAdLoaded(viewId);
    }
    
    public static bool isAdLoadedWhenShow(int viewId)
    {
        if (PlatformUtils.IsAdFreeUser()
            || PlatformUtils.IsSuperiorBundleUnlocked()
            || PlatformUtils.IsWeeklySubscribeUnlocked()) {
            return false;
        }

        return AndroidAdBridge.Instance.IsAdLoadedWhenShow(viewId);
    }
}
