/*
 * Exercises the bottle shop, the coin shop and the paid dialogs. Boot seeds the game_record JSON
 * with a coin count and a max passed level, then adds counters for payment failures, shop closes
 * and next-level events. PlatformUtils.TestBillingPaid decides whether a purchase succeeds. xUnit
 * builds a new instance for each test and disposes it afterwards, so the counters start at zero
 * and Dispose resets the billing flag before the next test. Tests tap through Tap, which waits
 * after each tap so that a purchase has its billing answer before the asserts run.
 */
using System;
using System.Linq;
using Controllers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : IDisposable
{
    /// <summary>
    /// Per-instance event counts, each raised by one listener added in Boot.
    /// </summary>
    int failed, closed, nextLevel;

    public void Dispose() => PlatformUtils.TestBillingPaid = false;

    void Boot(int coins, int maxPassed = 1)
    {
        // Doubled braces in the interpolated string produce literal JSON braces; Boot(2500) stores
        // {"coins":2500,"current_level":1,"max_passed_level":1}.
        TestGame.Boot(() => PlayerPrefs.SetString("game_record", $"{{\"coins\":{coins},\"current_level\":1,\"max_passed_level\":{maxPassed}}}"));
        Reg.EventDispatcher.AddEventListener<AppEvent>("payment_failed", e => failed++);
        Reg.EventDispatcher.AddEventListener<AppEvent>("shop_dialog_closed", e => closed++);
        Reg.EventDispatcher.AddEventListener<AppEvent>("go_next_level", e => nextLevel++);
    }

    /// <summary>
    /// True when at least one live object of the type exists, so it reports whether a dialog is
    /// open.
    /// </summary>
    static bool Open<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>().Any();

    // the dialog starts its purchase, the billing answers on the next frame
    static void Tap(string line)
    {
        Commands.Run("tap " + line);
        Commands.Run("wait 1");
    }

    [Fact]
    public void J18_InkBottleShopBuysBallsInksAndThemesElseOpensTheCoinShop()
    {
        Boot(2500);
        Tap("HomeController.OnBottleShopClicked");
        // The shop lists six balls and six ink bottles; the #n item indices tapped below refer to
        // these items.
        var infos = UnityEngine.Object.FindObjectsOfType<BottleShopItem>().Select(i => i.PropItemInfo).ToList();
        Assert.Equal(6, infos.OfType<BallInfo>().Count());
        Assert.Equal(6, infos.OfType<InkBottleInfo>().Count());

        // Coins drop from 2500 to 2200, so this ball costs 300; the bought ball is marked paid and
        // selected at once.
        Tap("BottleShopItem#2.OnCostButtonClick");
        Assert.Equal(2200, GameRecord.CoinsVolume);
        Assert.Equal(1, PlayerPrefs.GetInt("paid_ball_Football"));
        Assert.Equal((int)BallType.Football, PlayerPrefs.GetInt("selected_ball"));

        // The Sky theme takes 2200 down to 200 and becomes the current skin.
        Tap("skyThemeCostButton");
        Assert.Equal(200, GameRecord.CoinsVolume);
        Assert.Equal(1, PlayerPrefs.GetInt("paid_scene_skin_Sky"));
        Assert.Equal(SceneSkinType.Sky, SceneSkinManager.Instance.CurrentSkinType);

        // With only 200 coins this ball cannot be bought: no coins are spent, it is not marked
        // paid, and the coin shop opens instead.
        Tap("BottleShopItem#3.OnCostButtonClick");
        Assert.Equal(200, GameRecord.CoinsVolume);
        Assert.Equal(0, PlayerPrefs.GetInt("paid_ball_Basketball"));
        Assert.True(Open<ShopDialog>());
    }

    [Fact]
    public void J18_SelectingOwnedItemsPersistsThem()
    {
        // Items are owned through prefs while the player has no coins, so selecting them must cost
        // nothing and only persist the choice.
        Boot(0);
        PlayerPrefs.SetInt("paid_ball_Fire", 1);
        PlayerPrefs.SetInt("paid_ink_color_Red", 1);
        Tap("HomeController.OnBottleShopClicked");
        Tap("BottleShopItem#5.OnSelectButtonClick");
        Tap("BottleShopItem#10.OnSelectButtonClick");
        Assert.Equal((int)BallType.Fire, PlayerPrefs.GetInt("selected_ball"));
        Assert.Equal((int)InkColorType.Red, PlayerPrefs.GetInt("selected_ink_color"));
        Assert.Equal(0, GameRecord.CoinsVolume);
    }

    [Fact]
    public void J19_CoinPackUnpaidFailsAndClosingTellsTheCaller()
    {
        Boot(100);
        ShopDialog.ShowDialog();
        Tap("ShopItem#1.OnButtonClicked");
        // An unpaid pack raises exactly one failure, grants no coins and leaves no loading dialog
        // open.
        Assert.Equal(1, failed);
        Assert.Equal(100, GameRecord.CoinsVolume);
        Assert.False(Open<LoadingDialog>());
        Tap("ShopDialog.OnCloseClicked");
        Assert.Equal(1, closed);
        Assert.False(Open<ShopDialog>());
    }

    [Fact]
    public void J19_PaidCoinPackGrantsItsCoins()
    {
        Boot(100);
        PlatformUtils.TestBillingPaid = true;
        ShopDialog.ShowDialog(true);
        Tap("ShopItem#2.OnButtonClicked");
        // The second pack grants 10000 coins: 100 + 10000 = 10100.
        Assert.Equal(10100, GameRecord.CoinsVolume);
    }

    [Fact]
    public void J20_UnpaidPurchasesGrantNothingAndTheDialogsStay()
    {
        Boot(100, 30);
        DialogUtil.ShowDialogWithContext("VipDialog", new VIPDialogContext("home_entry"));
        Tap("VIPDialog.OnPayButtonClicked");
        DialogUtil.ShowDialog("SuperiorBundleDialog");
        Tap("SuperiorBundleDialog.OnPayButtonClick");
        DialogUtil.ShowDialog("NoAdsGuideDialog");
        Tap("NoAdsGuideDialog.OnPayVIPClick");
        Tap("NoAdsGuideDialog.OnPayNoAdsButtonClick");
        var button = RemoveAdsButton();
        Tap("RemoveAdsButton");
        // Five purchases are attempted (VIP, bundle, two guide offers, remove ads), and each fails
        // once.
        Assert.Equal(5, failed);
        // A failed purchase closes nothing: every dialog stays open, the button stays active, and
        // no reward dialog appears.
        Assert.True(Open<VIPDialog>() && Open<SuperiorBundleDialog>() && Open<NoAdsGuideDialog>() && button.gameObject.activeSelf);
        Assert.False(Open<DailyRewardCoinsDialog>() || Open<VIPDailyRewardDialog>());
        Assert.Equal(100, GameRecord.CoinsVolume);
    }

    // a remove-ads button as a page holds it: its click starts the purchase
    static RemoveAdsButton RemoveAdsButton()
    {
        var button = Host.Spawn<RemoveAdsButton>("RemoveAdsButton");
        // Wiring the click to PayRemoveAds lets "tap RemoveAdsButton" reach the purchase the same
        // way a page click would.
        button.gameObject.AddComponent<Button>().onClick.AddListener(PaymentController.Instance.PayRemoveAds);
        // Gives the spawned object a short wait before it is tapped or its active state is read.
        Commands.Run("wait 0.1");
        return button;
    }

    [Fact]
    public void J20_PaidVIPShowsTheVIPDailyReward()
    {
        Boot(100);
        DialogUtil.ShowDialogWithContext("VipDialog", new VIPDialogContext("home_entry"));
        PlatformUtils.TestBillingPaid = true;
        Tap("VIPDialog.OnPayButtonClicked");
        // A paid VIP purchase closes the VIP dialog and opens the VIP daily reward in its place.
        Assert.False(Open<VIPDialog>());
        Assert.True(Open<VIPDailyRewardDialog>());
    }

    [Fact]
    public void J20_PaidSuperiorBundleShowsTheDailyCoins()
    {
        Boot(100);
        DialogUtil.ShowDialog("SuperiorBundleDialog");
        PlatformUtils.TestBillingPaid = true;
        Tap("SuperiorBundleDialog.OnPayButtonClick");
        Assert.False(Open<SuperiorBundleDialog>());
        Assert.True(Open<DailyRewardCoinsDialog>());
        // A paid bundle also records a nonzero last reward-coin time.
        Assert.NotEqual(0, CPlayerPrefs.GetLastRewardCoinGotTime());
    }

    [Fact]
    public void J20_PaidNoAdsOfferVIPGrantsCoinsAndTheVIPStickman()
    {
        Boot(100);
        DialogUtil.ShowDialog("NoAdsGuideDialog");
        PlatformUtils.TestBillingPaid = true;
        Tap("NoAdsGuideDialog.OnPayVIPClick");
        Assert.False(Open<NoAdsGuideDialog>());
        Assert.True(Open<DailyRewardCoinsDialog>());
        // The VIP offer in the no-ads guide records the reward time and unlocks stickman 1.
        Assert.NotEqual(0, PlayerPrefs.GetInt("get_vip_reward_coin_time"));
        Assert.True(StickUpgradeManager.Instance.IsStickmanUnlocked(1));
    }

    [Fact]
    public void J20_PaidRemoveAdsHidesTheButton()
    {
        Boot(100, 30);
        var button = RemoveAdsButton();
        PlatformUtils.TestBillingPaid = true;
        Tap("RemoveAdsButton");
        Assert.False(button.gameObject.activeSelf);
    }

    [Fact]
    public void J21_ThemeTriedInSkinPreviewIsSelectedAndTheNextLevelStarts()
    {
        Boot(0);
        DialogUtil.ShowDialog("SkinPreviewDialog");
        // Trying the second theme selects Candy, dispatches go_next_level once and closes the
        // preview.
        Tap("SkinPreviewDialog.OnTheme2Clicked");
        Assert.Equal(SceneSkinType.Candy, SceneSkinManager.Instance.CurrentSkinType);
        Assert.Equal(1, nextLevel);
        Assert.False(Open<SkinPreviewDialog>());
    }
}
