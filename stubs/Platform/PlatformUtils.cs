// Stands in for the game's native Android bridge: launch intent, billing, reports, remote config, sign-in, toasts, device info.
using System;
using System.Collections.Generic;
using System.IO;
using Controllers;
using UnityEngine;

public static class PlatformUtils
{
    // Set only by tests: billing then answers PaymentSuccess and the paid states are true. Nothing in the game or the start sets it.
    public static bool TestBillingPaid;

    // Native messages (billing, sign-in, ads, cloud save) reach the game on the next frame.
    static List<Action> later = new List<Action>();

    static PlatformUtils()
    {
        Host.OnFrame += Deliver;
        AppDomain.CurrentDomain.ProcessExit -= RecordQuitTime;
        AppDomain.CurrentDomain.ProcessExit += RecordQuitTime;
    }

    static void Deliver()
    {
        List<Action> due = later;
        later = new List<Action>();
        foreach (Action a in due) a();
    }

    internal static void Later(Action a) => later.Add(a);

    // The device records when the app was left (read back by GetLastQuitTime).
    static void RecordQuitTime(object sender, EventArgs e)
    {
        if (Directory.Exists(Application.persistentDataPath)) PlayerPrefs.SetInt("last_quit_time", Utils.TimeUtil.GetCurentUnixTimeStamp());
    }

    static void Say(string s) => Debug.Log(s);

    // Launch from a notification: GAME_LAUNCH_NOTIFY = hint | stickman | superbundle | challenge | videolike:<id> | reward:<tag>
    static string[] Launch => (Environment.GetEnvironmentVariable("GAME_LAUNCH_NOTIFY") ?? "").Split(':', 2);
    static string LaunchArg => Launch.Length > 1 ? Launch[1] : "";
    public static bool IsFromHintVideoNotify() => Launch[0] == "hint";
    public static bool IsFromStickManNotify() => Launch[0] == "stickman";
    public static bool IsFromSuperBundleNotify() => Launch[0] == "superbundle";
    public static bool IsFromChallengeNotify() => Launch[0] == "challenge";
    public static bool IsFromVideoLikeNotify() => Launch[0] == "videolike";
    public static int GetVideoLikeNotifyDisplayLevel() => int.TryParse(LaunchArg, out int id) ? id : 0;
    public static bool IsFromRewardNotify() => Launch[0] == "reward";
    public static string GetRewardNotifyTag() => LaunchArg;

    // Billing: unpaid unless a test set TestBillingPaid.
    static void Pay(string sku)
    {
        bool paid = TestBillingPaid;
        Say("billing: " + sku + (paid ? " paid" : " unpaid"));
        Later(() =>
        {
            GameObject go = PaymentController.Instance.gameObject;
            go.SendMessage(paid ? "PaymentSuccess" : "PaymentFailure", sku);
            if (paid && sku == PaymentController.SKU_WEEKLY_CARD) go.SendMessage("VIPSubscribeSuccess");
        });
    }
    public static void BuyInk(string sku) => Pay(sku);
    public static void PayRemoveAds() => Pay("remove_ads");
    public static void PaySuperiorBundle() => Pay("superior_bundle");
    public static void PayNoAds() => Pay("no_ads");
    public static void PayShopSuperiorBundle() => Pay("shop_superior_bundle");
    public static void PaySubscription() => Pay(PaymentController.SKU_WEEKLY_CARD);
    public static bool IsAdFreeUser() => TestBillingPaid;
    public static bool IsSuperiorBundleUnlocked() => TestBillingPaid;
    public static bool IsWeeklySubscribeUnlocked() => TestBillingPaid;
    public static bool CheckVIP() => TestBillingPaid;

    // Sign-in: a local player.
    public static bool IsShowVIPFeatures() => true;
    public static User GetUser() => PlayerPrefs.GetInt("platform_signed_in", 0) == 1 ? new User { userId = "local", displayName = "Player", isValid = true } : null;
    public static void Login()
    {
        PlayerPrefs.SetInt("platform_signed_in", 1);
        Say("login: Player");
        Later(() => PaymentController.Instance.gameObject.SendMessage("VIPLogin"));
    }

    // Reports and the records the native side keeps for its notifications.
    public static void ReportEvent(string category, string action, string label) => Say($"report: {category} {action} {label}");
    public static void ReportRealTimeEvent(string category, string action, string label = null) => Say($"report: {category} {action} {label}");
    public static void ReportEventByFireBase(string name, string json) => Say($"report: firebase {name} {json}");
    public static void TrackTrVideoAdClickLog(string appId, string pkg) => Say($"report: tr_video_ad_click {appId} {pkg}");
    public static void RecordLastPlayChalllengeTime() => Say("native: last challenge play time");
    public static void RecordCurLevelFailureTimes() => Say("native: level failure");
    public static void ResetCurLevelRetryTimes() => Say("native: level retries reset");
    public static void RecordNone3StarPassedLevel(string json) => Say("native: levels under 3 stars " + json);
    public static void RecordPassedLevelInfos(string json) => Say("native: passed levels " + json);
    public static void recordLoginRewardShown() => Say("native: welcome back shown");
    public static void SetNextWelcomeBackMaxFans(string fans) => Say("native: welcome back max fans " + fans);

    // Toasts, links, pages.
    public static void showToastAndroid(string text) => Say("toast: " + text);
    public static void showToastNoAds() => Say("toast: no ads available");
    public static void ContactUs() => Say("link: contact us");
    public static void RateUs() => Say("link: rate us in the market");
    public static void ShareApp() => Say("link: share app");
    public static void OpenInMarket(string pkg) => Say("link: market " + pkg);
    public static void ShowGameCenter(bool fromNotify, int order, bool isWin = false, string screenshot = null, string video = null, int tab = 0) => Say("link: community page of level " + order);

    // Notifications: the setting is kept in PlayerPrefs.
    public static bool IsNotificationOn() => PlayerPrefs.GetInt("platform_notification_on", 1) == 1;
    public static void SetIsNotificationOn(bool on) => PlayerPrefs.SetInt("platform_notification_on", on ? 1 : 0);
    public static void RequestNotification() => Say("native: notification permission requested");

    // Remote config is empty (the code's defaults apply); device answers are fixed.
    public static string getConfigString() => "{}";
    public static bool IsHideStickmanStage() => false;
    public static bool IsNextDay() => true;
    public static bool IsInstallTimeValidForVIP() => true;
    public static long GetLastQuitTime() => PlayerPrefs.GetInt("last_quit_time", 0);
    public static bool IsAppInstalled(string pkg) => false;
    public static string GetAppName() => "DrawLine";
    public static string GetVersionName() => "1.0.0";
    public static string GetCachedPath() => Application.persistentDataPath + "/";
}
