/*
 * Exercises the home stage: the item and stickman upgrade buttons, the guides, stage tap counting,
 * the stage showcase, the wardrobe and the booster. Boot stores a game record with the given coins
 * and one passed level, runs any extra prefs, and then records each listened event name in
 * dispatch order, so tests compare whole sequences. Most checks read on-screen text by object
 * path, stored prefs, coins and the active scene after taps, presses and waits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class StageTests
{
    /// <summary>
    /// Each test gets a fresh instance, so the list holds only events raised during that test, in
    /// order.
    /// </summary>
    readonly List<string> events = new List<string>();

    // HomeNew from a save with these coins (one level passed), then the events listened to
    void Boot(int coins, Action prefs = null, params string[] listen)
    {
        TestGame.Boot(() =>
        {
            PlayerPrefs.SetString("game_record", $"{{\"coins\":{coins},\"current_level\":1,\"max_passed_level\":1}}");
            prefs?.Invoke();
        });
        foreach (var name in listen) Reg.EventDispatcher.AddEventListener<AppEvent>(name, e => events.Add(name));
    }

    /// <summary>
    /// Returns null when nothing of the type is open, which Assert.Null relies on.
    /// </summary>
    static T Open<T>() where T : Object => Object.FindObjectsOfType<T>().FirstOrDefault();
    static bool Shown(string path) => GameObject.Find(path) != null;
    /// <summary>
    /// Throws if the path is missing or has no Text component, so a hidden label fails the test.
    /// </summary>
    static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

    [Fact]
    public void J33_AnUpgradeSpendsItsCostAndLevelsUp_ElseThePlayGuideOpensTheLevel()
    {
        // Item level 4 with 200 coins: the mark shows 1 and the next upgrade is priced 150.
        Boot(200, () => PlayerPrefs.SetInt("stage_item_level", 4), "stage_level_up_hifi");
        Assert.Equal("1", Text("itemUpgradeButton/upgradeMark/upgradeText"));
        Assert.Equal("150", Text("itemUpgradeButton/infoText"));

        Commands.Run("tap StageUpgradeButton.OnUpgradeItemClicked");
        // 200 - 150 leaves 50, the level goes from 4 to 5, and the mark hides because 50 is below
        // the next price of 175.
        Assert.Equal(50, GameRecord.CoinsVolume);
        Assert.Equal(5, PlayerPrefs.GetInt("stage_item_level"));
        Assert.False(Shown("itemUpgradeButton/upgradeMark"));
        Assert.Equal("New Stereo", Text("StageItemUpgradedDialog(Clone)/descText"));
        Commands.Run("tap StageItemUpgradedDialog.OnButtonClicked");
        // The level-up event fires only when the upgraded dialog is confirmed, not on the purchase
        // itself.
        Assert.Equal(new[] { "stage_level_up_hifi" }, events);
        Commands.Run("wait 1");
        Assert.Equal("175", Text("itemUpgradeButton/infoText"));

        // 50 coins is below 175, so nothing is spent and the play guide opens; its play button
        // loads level 1.
        Commands.Run("tap StageUpgradeButton.OnUpgradeItemClicked");
        Assert.Equal(50, GameRecord.CoinsVolume);
        Assert.Equal(5, PlayerPrefs.GetInt("stage_item_level"));
        Commands.Run("tap PlayGameGuideDialog.OnPlayButtonClicked");
        Commands.Run("wait 2");
        Assert.Equal(GameRecord.GetLevelName(1), SceneManager.GetActiveScene().name);

        // a picture given without a scale keeps its size
        var shown = (StageItemUpgradedDialog)DialogUtil.ShowDialogWithContext("StageItemUpgradedDialog", new StageItemUpgradedDialogContext(null, Sprite.Create(null, default, default), "REWARD", "RARE", null));
        Assert.Equal(100, shown.image.rectTransform.sizeDelta.x);
    }

    [Fact]
    public void J33_TheStickmanButtonBuysTheStickmanLine()
    {
        Boot(100);
        Commands.Run("tap StageUpgradeButton#2.OnUpgradeItemClicked");
        // The second button buys the stickman line for 100 coins, leaving the item level at its
        // default of 0.
        Assert.Equal(0, GameRecord.CoinsVolume);
        Assert.Equal(1, PlayerPrefs.GetInt("stage_stickman_level"));
        Assert.Equal(0, PlayerPrefs.GetInt("stage_item_level"));
    }

    [Fact]
    public void AnUpgradeAboveThePlayersLevelIsLockedAndTapsDoNothing()
    {
        Boot(1000, () => PlayerPrefs.SetInt("stage_item_level", 10));
        // At item level 10 the info text shows a required level instead of a price, and tapping
        // spends nothing and opens no dialog.
        Assert.Equal("lv.3", Text("itemUpgradeButton/infoText"));
        Commands.Run("tap StageUpgradeButton.OnUpgradeItemClicked");
        Assert.Equal(1000, GameRecord.CoinsVolume);
        Assert.Equal(10, PlayerPrefs.GetInt("stage_item_level"));
        Assert.Null(Open<Dialog>());
    }

    [Fact]
    public void ThePlayButtonGlowsOnlyWhenNothingCanBeUpgraded()
    {
        Boot(50);
        // With 50 coins some upgrade is affordable, so there is no glow; after the coins are spent
        // and the buttons refresh, the glow appears.
        Assert.False(Shown("PlayButton/maskLight"));
        GameRecord.CostCoins(50);
        Commands.Run("wait 1");
        Assert.True(Shown("PlayButton/maskLight"));
    }

    [Fact]
    public void J34_TheGuideStepsDispatchTheirEvents()
    {
        Boot(0, null, "stage_guide_item_upgrade_finished", "stage_guide_1_finished", "stage_guide_2_finished");
        var stage = Open<StageController>();
        DialogUtil.ShowDialogWithContext("StageGuideDialog", new StageGuideDialogContext(StageGuideType.ItemUpgrade, stage));
        // The player has no coins, yet five guided taps raise the item level from 0 to 5, so guide
        // upgrades are free.
        for (int i = 0; i < 5; i++) Commands.Run("tap StageUpgradeButton#3.OnUpgradeItemClicked");
        Assert.Equal(5, PlayerPrefs.GetInt("stage_item_level"));
        Commands.Run("tap StageItemUpgradedDialog.OnButtonClicked");
        Assert.Null(Open<StageGuideDialog>());
        // the stage's own item button follows the guide: the next purchase shows and costs its real price
        Assert.Equal("175", Text("itemUpgradeButton/infoText"));
        GameRecord.AddCoins(175);
        Commands.Run("tap StageUpgradeButton.OnUpgradeItemClicked");
        Assert.Equal(0, GameRecord.CoinsVolume);
        // an item guide started after the stage's buttons refreshed (the stickman fetched last) frees the item button's purchase
        Reg.OnRefreshUpgradeButton.Invoke();
        StickUpgradeManager.Instance.StartItemUpgradeGuide(1);
        Commands.Run("tap StageUpgradeButton.OnUpgradeItemClicked");
        Assert.Equal(7, PlayerPrefs.GetInt("stage_item_level"));

        Object.Instantiate(Resources.Load<TapToStartGuide>("TapToStartGuide"));
        Commands.Run("press 500 500");
        var swipe = Object.Instantiate(Resources.Load<StageSwipeGuide>("Prefabs/StageSwipeGuide"));
        var hand = Object.Instantiate(Resources.Load<StageUpgradeGuide>("StageUpgradeGuide"));
        // The presses drive the tap and swipe guides; DestroyAnimation and the long wait let them
        // finish, dispatching the three events in the asserted order.
        for (int i = 0; i < 10; i++) Commands.Run("press 500 500");
        swipe.DestroyAnimation();
        Commands.Run("wait 9");
        Assert.Equal(new[] { "stage_guide_item_upgrade_finished", "stage_guide_1_finished", "stage_guide_2_finished" }, events);
        // Unity's overloaded == reports a destroyed object as null, which shows the hand guide
        // removed itself.
        Assert.True(hand == null);
        var guide = Object.Instantiate(Resources.Load<StageGuide>("StageGuide"));
        guide.StartAnim();
        guide.StopAnim();
        Commands.Run("wait 1");
        // Stopping the animation returns the mask scale to 1 after a short wait.
        Assert.Equal(1, guide.transform.Find("bgMaskTransform").localScale.x);

        DialogUtil.ShowDialogWithContext("StageGuideDialog", new StageGuideDialogContext(StageGuideType.Play, stage));
        Commands.Run("tap playButton");
        Commands.Run("wait 2");
        Assert.Equal(GameRecord.GetLevelName(1), SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void J35_StageTapsCountAndCheer()
    {
        Boot(0, null, "stage_touch_per", "stage_touch_count_up", "stage_touch_count_reach_1");
        for (int i = 0; i < 100; i++) Commands.Run("press 300 800");
        // Every press dispatches stage_touch_per; across 100 presses the count-up fires 9 times,
        // and the reach event comes last.
        Assert.Equal(100, events.Count(e => e == "stage_touch_per"));
        Assert.Equal(9, events.Count(e => e == "stage_touch_count_up"));
        Assert.Equal("stage_touch_count_reach_1", events.Last());
    }

    [Fact]
    public void AStageTapCountStartsAgainAfterThreeIdleSeconds()
    {
        Boot(0, null, "stage_touch_count_up");
        // The four-second wait at i == 5 splits the presses into runs of 5 and 9, and neither run
        // on its own dispatches a count-up.
        for (int i = 0; i < 15; i++) Commands.Run(i == 5 ? "wait 4" : "press 300 800");
        Assert.Empty(events);
    }

    [Fact]
    public void J36_TheShowcaseListsTheStagesAndTheLevelUpMessageNamesTheNewOne()
    {
        Boot(0, () => PlayerPrefs.SetInt("stage_level", 2), "stage_level_up_stage");
        var showcase = DialogUtil.ShowDialog("StageShowcaseDialog");
        var cells = showcase.GetComponentsInChildren<StageShowcaseCell>();
        // With stage level 2 the five cells read as shown, and opening the showcase pauses time
        // until Close restores a time scale of 1.
        Assert.Equal(new[] { "Unlocked", "Current", "Next", "Locked", "Locked" },
            cells.Select(c => c.transform.Find("statusText").GetComponent<Text>().text));
        Assert.Equal(0, Time.timeScale);
        showcase.Close();
        Assert.Equal(1, Time.timeScale);

        var msg = Object.Instantiate(Resources.Load<StageUpgradeMsg>("Prefabs/StageUpgradeMsg"));
        msg.Show();
        Commands.Run("wait 3");
        // After its three-second show the message names the Bar station; OK dispatches the stage
        // level-up event and destroys the message.
        Assert.Contains("stationName \"Bar\"", Commands.Run("dump"));
        msg.OnOkButtonClick();
        Commands.Run("wait 1");
        Assert.Equal(new[] { "stage_level_up_stage" }, events);
        Assert.True(msg == null);
    }

    [Fact]
    public void J37_TheWardrobeSelectsAnUnlockedOutfit()
    {
        Boot(0, () => { PlayerPrefs.SetInt("stage_stickman_level", 5); PlayerPrefs.SetInt("stage_unlocked_stickman_1", 1); });
        int changed = 0;
        Reg.OnStageStickmanChanged.AddListener(level => changed = level);
        DialogUtil.ShowDialogWithContext("StickmanShowcaseDialog", new StickmanShowcaseDialogContext(null));
        var cells = Object.FindObjectsOfType<StickmanDressCell>();
        Assert.Equal(7, cells.Length);
        // Stickman level 5 plus unlocked stickman 1 give seven cells, with only the flagged ones
        // tappable.
        Assert.Equal(new[] { true, true, false, false, true, false, false }, cells.Select(c => c.GetComponentInChildren<Button>().interactable));

        Commands.Run("tap StickmanDressCell#5.OnClicked");
        // Selecting the fifth cell broadcasts level 101 and stores both the level and id 1.
        Assert.Equal(101, changed);
        Assert.Equal(101, PlayerPrefs.GetInt("stage_selected_stickman_level"));
        Assert.Equal(1, PlayerPrefs.GetInt("stage_selected_stickman_id"));
    }

    [Fact]
    public void J38_ABoostUsesAFreeTimeElseTheVideo_AndTriggersTwentySeconds()
    {
        Boot(0, () => PlayerPrefs.SetInt("free_boost_times", 1));
        int hearts = 0, triggers = 0;
        Reg.OnBoostTrigger.AddListener(n => { hearts += n; triggers++; });
        Commands.Run("tap BoosterButton.OnBoosterClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("free_boost_times"));
        Commands.Run("wait 21");
        // The one free boost is used up (1 to 0), and its triggers sum to 600 hearts within 21
        // seconds.
        Assert.Equal(600, hearts);

        // With no free boosts left the tap goes through the video, and two seconds in, the timer
        // reads 00:18 of the twenty seconds.
        Commands.Run("tap BoosterButton.OnBoosterClicked");
        Commands.Run("wait 2");
        Assert.Contains("boostText \"00:18\"", Commands.Run("dump"));
    }
}
