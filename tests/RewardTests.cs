using System;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RewardTests
{
    int closedDialog, nextLevel;

    // a saved game at this level (display level = level - 3), on the home page
    void Boot(int level = 1, int passed = 0, Action prefs = null)
    {
        TestGame.Boot(() =>
        {
            PlayerPrefs.SetString("game_record", $"{{\"coins\":0,\"current_level\":{level},\"max_passed_level\":{passed}}}");
            prefs?.Invoke();
        });
        Reg.EventDispatcher.AddEventListener<AppEvent>("close_dialog", e => closedDialog++);
        Reg.EventDispatcher.AddEventListener<AppEvent>("go_next_level", e => nextLevel++);
    }

    static int Coins => GameRecord.CoinsVolume;
    static T Open<T>() where T : Object => Object.FindObjectsOfType<T>().SingleOrDefault();
    // a label on screen, an open dialog's first
    static string Text(string name) => Object.FindObjectsOfType<Text>().Where(t => t.name == name).OrderBy(t => t.GetComponentInParent<Dialog>() == null).First().text;
    static string Card(string name) => GameObject.Find(name).transform.Find("giftText").GetComponent<Text>().text;
    static bool Unlocked(int id) => StickUpgradeManager.Instance.IsStickmanUnlocked(id);
    static float Hearts => JSON.Parse(PlayerPrefs.GetString("game_record"))["hearts"].AsFloat;

    static void Show<T>(string dialog, T context) where T : DialogContext
    {
        DialogUtil.ShowDialogWithContext(dialog, context);
        Commands.Run("wait 0.1");
    }

    static void Tap(string line, float wait = 2)
    {
        Commands.Run("tap " + line);
        Commands.Run(FormattableString.Invariant($"wait {wait}"));
    }

    // the prize a spin cell or a scratch card shows has landed (coins counted from `coins`)
    static void AssertGranted(string prize, int coins)
    {
        if (prize.StartsWith("+")) Assert.Equal(coins + int.Parse(prize[1..]), Coins);
        else if (prize.StartsWith("Boost X")) Assert.Equal(int.Parse(prize[7..]), CPlayerPrefs.GetFreeBoostTimes());
        else if (prize == "200%") Assert.True(UserStrategy.IsDoubleCoinsFuncEnable());
        else Assert.True(Unlocked(2), prize);
    }

    [Fact]
    public void J22_CoinsLandWhenTheAnimationEndsAlsoWhilePaused()
    {
        Boot();
        int done = 0;
        Reg.EventDispatcher.AddEventListener<AppEvent>("close_add_coins_complete", e => done++);
        Time.timeScale = 0;
        AddCoinsAnimation.AddCoins(300, Vector3.zero);
        Assert.Equal(0, Coins);
        Commands.Run("wait 2");
        Assert.Equal(300, Coins);
        Assert.Equal(1, done);
        Assert.Contains("\"coins\":300", PlayerPrefs.GetString("game_record"));
        Assert.Null(GameObject.Find("coinImagePrefab(Clone)"));
    }

    [Fact]
    public void J23_DailyRewardCollectsItsCoinsAndResumes()
    {
        Boot();
        Show("DailyRewardCoinsDialog", new DailyRewardCoinsDialogContext(500));
        Assert.Equal("+500", Text("coinsAmount"));
        Assert.Equal(0, Time.timeScale);
        Tap("DailyRewardCoinsDialog.OnCollectButtonClick");
        Assert.Equal(500, Coins);
        Assert.Null(Open<DailyRewardCoinsDialog>());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J24_FloatGiftGivesFreeCoinsThenAClockVideoCoinsAndTheShop()
    {
        Boot(25, 24);
        Tap("button", 0.1f);
        Assert.NotNull(Open<FreeCoinsGiftDialog>());
        int free = int.Parse(Text("freeCoinText")[1..]);
        Assert.InRange(free, 20, 49);
        Tap("FreeCoinsGiftDialog.OnFreeCoinsClicked");
        Assert.Equal(free, Coins);
        Assert.True(CPlayerPrefs.IsInFreeCoinsTime());
        Assert.Matches("^(30:00|29:5.)$", Text("clockText"));
        Assert.Equal("tap: freeCoinBtn is not interactable", Commands.Run("tap freeCoinBtn"));
        Assert.Equal(Text("clockText"), Text("countDownText"));

        Tap("FreeCoinsGiftDialog.OnVideoClicked");
        Assert.Equal(free + 200, Coins);
        AppHintRewardAd.FreeCoins.OnVideoClosed();   // the next video closed before its end
        Commands.Run("wait 2");
        Assert.Equal(free + 200, Coins);
        Tap("FreeCoinsGiftDialog.OnBuyCoinsClick", 0.1f);
        Assert.NotNull(Open<ShopDialog>());
        Assert.Null(Open<FreeCoinsGiftDialog>());
    }

    [Fact]
    public void J25_GiftRemindClaimsCoinsOrTheirVideoMultiple()
    {
        Boot();
        Show("GiftRemindDialog", new GiftRemindDialogContext(GiftType.Coin_100, 100, true, false));
        Assert.Equal("+100", Text("messageText"));
        Tap("GiftRemindDialog.OnPositiveButtonClick");
        Assert.Equal(100, Coins);
        Assert.Equal(1, nextLevel);

        Show("GiftRemindDialog", new GiftRemindDialogContext(GiftType.Coin_50, 50, true, null));
        Assert.Equal("GET 4X WITH VIDEO", Text("watchVideoText"));
        Tap("watchVideoBtn");
        Assert.Equal(300, Coins);
        Assert.Equal(1, closedDialog);
        Assert.Null(Open<GiftRemindDialog>());

        Show("GiftRemindDialog", new GiftRemindDialogContext(GiftType.Coin_250, 250, false, false));
        Tap("GiftRemindDialog.OnPositiveButtonClick");
        Assert.Equal(550, Coins);
    }

    [Fact]
    public void J25_GiftRemindHintBallAndDoubleCoinsPaths()
    {
        Boot();
        int hints = 0, used = 0, started = 0;
        Reg.EventDispatcher.AddEventListener<AppEvent>("get_free_hint", e => hints++);
        Reg.EventDispatcher.AddEventListener<AppEvent>("use_hint", e => used++);
        Reg.EventDispatcher.AddEventListener<AppEvent>("start_game", e => started++);
        Show("GiftRemindDialog", new GiftRemindDialogContext(GiftType.Hint, 0, false, false));
        Tap("GiftRemindDialog.OnCloseClicked", 0.1f);
        Show("GiftRemindDialog", new GiftRemindDialogContext(GiftType.Hint, 0, true, null));
        Assert.Equal("USE NOW", Text("watchVideoText"));
        Tap("watchVideoBtn", 0.1f);
        Assert.Equal((1, 1, 1), (hints, used, closedDialog));

        Show("GiftRemindDialog", new GiftRemindDialogContext(GiftType.EffectBall, BallType.Fire, true));
        Commands.Run("wait 1");
        Assert.NotNull(GameObject.Find("ballEffectContainer/BallEffect_Fire(Clone)/BallBody"));
        Tap("GiftRemindDialog.OnCloseClicked", 0.1f);

        Show("GiftRemindDialog", new GiftRemindDialogContext(GiftType.DoubleCoins, false));
        Assert.Equal("200%", Text("messageText"));
        Tap("GiftRemindDialog.OnCloseClicked", 0.1f);
        Assert.Equal(0, Coins);

        Show("GiftRemindDialog", new GiftRemindDialogContext(GiftType.Ball, BallType.Fire, true));
        Assert.Equal("USE NOW", Text("btnText"));
        Tap("GiftRemindDialog.OnPositiveButtonClick", 0.1f);
        Assert.Equal(BallType.Fire, BallManager.Instance.CurrentBallType);
        Assert.Equal(1, started);
    }

    // a notified coin gift is claimed by its button only; closing it gives nothing
    [Fact]
    public void NotifiedCoinGiftClosedGivesNothing()
    {
        Boot();
        Show("GiftRemindDialog", new GiftRemindDialogContext(GiftType.Coin_200, 200, false, true));
        Tap("GiftRemindDialog.OnCloseClicked");
        Assert.Equal(0, Coins);
        Assert.Null(Open<GiftRemindDialog>());
    }

    static string SpinResult() => Object.FindObjectsOfType<SpinRewardItem>()
        .Single(i => i.transform.Find("selectedMark").gameObject.activeSelf).transform.Find("valueText").GetComponent<Text>().text;

    [Fact]
    public void J26_GuideSpinGivesTwoHundredThenAVideoSpinsAgain()
    {
        Boot();
        Show("SpinRewardDialog", new SpinRewardDialogContext(ViewId.SpinRewardSpecial, "win", true, false, false));
        Assert.Equal(0, Time.timeScale);
        Commands.Run("wait 10");
        Assert.Equal("+200", SpinResult());
        Assert.Equal(200, Coins);
        Assert.True(GameObject.Find("spinButton").GetComponent<Button>().interactable);

        Tap("SpinRewardDialog.OnSpinClicked", 10);
        // double coins closes the wheel at once, behind its GiftRemindDialog
        var prize = Open<SpinRewardDialog>() != null ? SpinResult() : "200%";
        Assert.NotEqual("+100", prize);
        AssertGranted(prize, 200);
        Assert.Null(GameObject.Find("spinButton"));
        if (prize.StartsWith("+")) Tap("SpinRewardDialog.Close", 0.1f);
        else
        {
            Tap((prize == "200%" ? "GiftRemindDialog.OnCloseClicked" : "StageItemUpgradedDialog.OnButtonClicked"), 0.1f);
            if (Open<SpinRewardDialog>() != null) Tap("SpinRewardDialog.Close", 0.1f);
        }
        Assert.Null(Open<SpinRewardDialog>());
        Assert.Equal(1, Time.timeScale);
    }

    // the lucky first spins: display level 12 -> 2 boosts, 22 -> double coins, 32 -> the rare stickman
    [Theory]
    [InlineData(15, "Boost X2", "StageItemUpgradedDialog")]
    [InlineData(25, "200%", "GiftRemindDialog")]
    [InlineData(35, "RARE", "StageItemUpgradedDialog")]
    public void J26_LuckySpinsLandOnTheirPrize(int level, string prize, string next)
    {
        Boot(level, level - 1);
        Show("SpinRewardDialog", new SpinRewardDialogContext(true));
        Commands.Run("wait 10");
        AssertGranted(prize, 0);
        Assert.Contains(Object.FindObjectsOfType<Dialog>(), d => d.GetType().Name == next);
    }

    [Fact]
    public void LuckyBoostSpinSendsThePlayerToUseIt()
    {
        Boot(15, 14);
        Show("SpinRewardDialog", new SpinRewardDialogContext(true));
        Commands.Run("wait 10");
        Assert.Equal("USE NOW", Text("buttonText"));
        Tap("StageItemUpgradedDialog.OnButtonClicked");
        Assert.True(Reg.isShowBoostGuide);
        Assert.True(CPlayerPrefs.GetBool("is_show_boost_reward_guide", false));
        Assert.Equal(16, GameRecord.CurrentLevel);
        Assert.Null(Open<SpinRewardDialog>());
        Reg.isShowBoostGuide = false;
    }

    // boost prizes leave the spin and the scratch cards once five free boosts are saved, not after double coins
    [Fact]
    public void BoostPrizesStopAtFiveSavedBoostsNotAfterDoubleCoins()
    {
        Boot();
        UserStrategy.SetDoubleCoinsFuncEnable(true);
        Assert.False(UserStrategy.IsDisableRewardBoost());
        CPlayerPrefs.AddFreeBoostTimes(5);
        Assert.True(UserStrategy.IsDisableRewardBoost());
        for (int i = 0; i < 20; i++)
            Assert.DoesNotContain(GiftManager.Instance.GetScatcherGiftTypeList(), g => g == GiftType.Boost1 || g == GiftType.Boost2);
    }

    // with every rare stickman owned the stickman spin gives nothing and the dialog still closes
    [Fact]
    public void StickmanSpinWithNoneLeftStillCloses()
    {
        Boot(35, 34, () => { CPlayerPrefs.SetBool("stage_unlocked_stickman_2", true); CPlayerPrefs.SetBool("stage_unlocked_stickman_3", true); });
        Show("SpinRewardDialog", new SpinRewardDialogContext(true));
        Commands.Run("wait 10");
        Assert.Equal(0, Coins);
        Assert.Empty(Object.FindObjectsOfType<Dialog>());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J27_SmallSpinHandsItsPrizeToGiftRemind()
    {
        Boot();
        DialogUtil.ShowDialog("SmallSpinRewardDialog");
        Commands.Run("wait 6");
        var gift = Open<GiftRemindDialog>();
        Assert.NotNull(gift);
        var prize = Object.FindObjectsOfType<SmallSpinRewardItem>()
            .Single(i => i.transform.Find("selectedMark").gameObject.activeSelf).transform.Find("valueText").GetComponent<Text>().text;
        if (prize == "HINT") Assert.Equal("You've got free hint", Text("remindText"));
        else Assert.Equal(prize, Text("messageText"));
        Tap("GiftRemindDialog.OnCloseClicked");
        if (prize != "HINT") AssertGranted(prize, 0);
        Assert.Empty(Object.FindObjectsOfType<Dialog>());
    }

    // the finger scratches the card row by row over its middle
    static void Scratch(string card)
    {
        var c = GameObject.Find(card).transform.position;
        for (int x = -75; x <= 75; x += 50)
            for (int y = -75; y <= 75; y += 50)
                Commands.Run($"press {c.x + x} {c.y + y}");
        Commands.Run("wait 2");
    }

    [Fact]
    public void J28_ScratchingACardGrantsItsGiftTheDreamCardAfterAVideo()
    {
        Boot(20, 19);
        Show("ScratcherCardDialog", new ScratcherDialogContext(false, false));
        var lucky = Card("luckyCardItem");
        Assert.Equal("RARE", Card("dreamCardItem"));
        Scratch("dreamCardItem");
        Assert.False(Unlocked(2));

        Scratch("luckyCardItem");
        AssertGranted(lucky, 0);
        Assert.False(Unlocked(2));
        Tap("videoButton");
        Scratch("dreamCardItem");
        Assert.True(Unlocked(2));
        Tap("ScratcherDialog.OnCloseClicked", 0.1f);
        Assert.Null(Open<ScratcherDialog>());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J29_FloatPigGivesFreeCoinsThenVideoCoinsOrABoost()
    {
        Boot();
        Show("FloatPigDialog", new FloatPigDialogContext(false));
        int free = int.Parse(Text("coinText"));
        Assert.InRange(free, 30, 49);
        Tap("FloatPigDialog.OnFreeClicked");
        Assert.Equal(free, Coins);
        Assert.Null(Open<FloatPigDialog>());

        PlayerPrefs.SetInt("free_float_pig_count", 3);
        Show("FloatPigDialog", new FloatPigDialogContext(true));
        int coins = free + 6 * int.Parse(Text("coinText"));
        Tap("FloatPigDialog.OnVideoClicked");
        Assert.Equal(coins, Coins);
        Assert.Null(Open<FloatPigDialog>());

        int boost = 0;
        Reg.EventDispatcher.AddEventListener<AppEvent<int>>("boost_speed", e => boost = e.data);
        while (GameObject.Find("boostRewardText") == null)
        {
            Dialog.ClearAllDialogs();
            Show("FloatPigDialog", new FloatPigDialogContext(false));
        }
        Tap("FloatPigDialog.OnVideoClicked");
        Assert.Equal(30, boost);
        Assert.Equal(coins, Coins);
        Assert.Null(Open<FloatPigDialog>());
    }

    [Fact]
    public void J30_NotificationGiftGivesTwoHundredAndAsksForNotifications()
    {
        Boot();
        DialogUtil.ShowDialog("NotificationGuideGiftDialog");
        var said = TestGame.Said(() => Tap("NotificationGuideGiftDialog.OnOKButtonClicked"));
        Assert.Contains("native: notification permission requested", said);
        Assert.Equal(200, Coins);
        Assert.Null(Open<NotificationGuideGiftDialog>());
    }

    [Fact]
    public void J31_VipRewardCollectsOnceTheFirstWithTheVipStickman()
    {
        Boot();
        Show("VIPDailyRewardDialog", new VIPDailyRewardDialogContext(true, 500));
        Assert.Equal("+500", Text("mulitpleRewardCoinText"));
        Commands.Run("tap VIPDailyRewardDialog.OnCollectButtonClick");
        Tap("VIPDailyRewardDialog.OnCloseClicked");
        Assert.Equal(500, Coins);
        Assert.True(Unlocked(1));
        Assert.True(PlayerPrefs.HasKey("get_vip_reward_coin_time"));
        Assert.Null(Open<VIPDailyRewardDialog>());

        PlayerPrefs.DeleteKey("stage_unlocked_stickman_1");
        Show("VIPDailyRewardDialog", new VIPDailyRewardDialogContext(false, 100));
        Commands.Run("key escape");
        Commands.Run("wait 2");
        Assert.Equal(600, Coins);
        Assert.False(Unlocked(1));
    }

    // away 20 min: 1200 s of fans at the stage's hearts per tap, a tenth each second
    static void Away(int seconds) => PlayerPrefs.SetInt("last_quit_time", Utils.TimeUtil.GetCurentUnixTimeStamp() - seconds);

    [Fact]
    public void J32_WelcomeBackOffersFansClaimedOrDoubledByVideo()
    {
        Boot(prefs: () => { CPlayerPrefs.SetBool("welcome_back_first_time", false); Away(1200); });
        Away(1200); // again just before the dialog reads the clock: the boot may cross a second
        float fans = 1200 * StickUpgradeManager.Instance.GetHeartCountPerTap() / 10;
        Assert.True(WelcomeBackStageDialog.ShowDialog(HomeController.Instance));
        Commands.Run("wait 3");
        Assert.Equal(WelcomeBackStageDialog.ConvertHeartsAmountToString(fans) + " Fans", Text("initCountText"));
        Tap("WelcomeBackStageDialog.OnClaimClicked");
        Assert.Equal(fans, Hearts);
        Assert.Null(Open<WelcomeBackStageDialog>());
        Assert.False(WelcomeBackStageDialog.ShowDialog(HomeController.Instance));

        Away(4000);
        Assert.True(WelcomeBackStageDialog.ShowDialog(HomeController.Instance));
        Commands.Run("wait 3");
        float max = WelcomeBackStageDialog.GetWelcomeBackMaxRewardHearts();
        Tap("WelcomeBackStageDialog.OnVideoClicked", 0.1f);
        Tap("WelcomeBackStageDialog.OnClaimClicked");
        Assert.Equal(fans + 2 * max, Hearts);
        Assert.Null(Open<WelcomeBackStageDialog>());
    }

    [Fact]
    public void WelcomeBackNeedsTenMinutesAwayAndNotTheFirstStart()
    {
        Boot(prefs: () => Away(1200));
        Assert.False(WelcomeBackStageDialog.ShowDialog(HomeController.Instance));
        Away(599);
        Assert.False(WelcomeBackStageDialog.ShowDialog(HomeController.Instance));
        Commands.Run("wait 3");
        Assert.Null(Open<WelcomeBackStageDialog>());
    }
}
