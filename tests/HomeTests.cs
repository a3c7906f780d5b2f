/*
 * Checks the home screens: how boot and launch notifications choose the first scene, which home
 * widgets show for new and returning players, where each home button leads, and how transitions
 * and GoBack move between scenes. Each test boots a fresh game through TestGame.Boot, passing an
 * action that writes the save, often Returning, and for J02 a notification string. The scene is
 * read from the active scene's name, dialogs from the Dialog objects present, and widgets by
 * finding objects by name.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    static string Scene => SceneManager.GetActiveScene().name;
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Gives the type name of each open Dialog, such as GiftRemindDialog, for comparison with
    /// expected dialog names.
    /// </summary>
    static string[] Dialogs => Object.FindObjectsOfType<Dialog>().Select(d => d.GetType().Name).ToArray();

    // a saved game past its first play
    static void Returning(int passed)
    {
        // Wins levels 1 to passed and clears the first-play flag, so the boot loads a returning
        // player's save; J01 reads 5 back as MaxPassedLevel.
        GameRecord.Win(passed);
        CPlayerPrefs.SetFirstTimePlay(false);
    }

    [Fact]
    public void J01_StartLoadsTheSaveThenTheHome()
    {
        TestGame.Boot(() => Returning(5));
        Assert.Equal("HomeNew", Scene);
        Assert.Equal(5, GameRecord.MaxPassedLevel);
        Assert.NotNull(HomeController.Instance);
        Assert.Contains("tapToStartText", Commands.Run("dump"));
    }

    /// <summary>
    /// With five levels won, the hint and stickman launches open the level list at level 6, the one
    /// after the last won; videolike:9 targets 12, while videolike:0 and superbundle stay on the
    /// home with target 1.
    /// </summary>
    [Theory]
    [InlineData("challenge", "ChallengeList", 1)]
    [InlineData("hint", "LevelList", 6)]
    [InlineData("stickman", "LevelList", 6)]
    [InlineData("videolike:9", "LevelList", 12)]
    [InlineData("videolike:0", "HomeNew", 1)]
    [InlineData("superbundle", "HomeNew", 1)]
    public void J02_ALaunchNotificationPicksTheFirstScene(string notify, string scene, int level)
    {
        TestGame.Boot(() => Returning(5), notify);
        Assert.Equal(scene, Scene);
        Assert.Equal(level, SceneNavigator.mTargetLevel);
    }

    [Theory]
    [InlineData("coin", "GiftRemindDialog")]
    [InlineData("ball", "GiftRemindDialog")]
    [InlineData("scratcherCard", "ScratcherDialog")]
    [InlineData("spin", "SpinRewardDialog")]
    public void J02_ARewardNotificationOpensItsGiftOnceOnTheHome(string tag, string dialog)
    {
        TestGame.Boot(notify: "reward:" + tag);
        Assert.Equal("HomeNew", Scene);
        // Exactly one dialog, the gift, must be open right after boot.
        Assert.Equal(new[] { dialog }, Dialogs);
        Dialog.ClearAllDialogs();
        // After the gift is cleared, a round trip to Settings and back must not show it again, so
        // the notification's gift is used only once.
        Commands.Run("tap HomeController.OnSettingsClicked");
        Commands.Run("wait 1");
        SceneNavigator.GoBack();
        Commands.Run("wait 1");
        Assert.Equal("HomeNew", Scene);
        Assert.Empty(Dialogs);
    }

    [Fact]
    public void RewardGiftsFromANotificationCarryTheirPrize()
    {
        TestGame.Boot(notify: "reward:coin");
        Assert.Contains("messageText \"+200\"", Commands.Run("dump"));
        // Single requires the second boot to leave exactly one GiftRemindDialog, not the coin gift
        // as well.
        TestGame.Boot(notify: "reward:ball");
        var gift = Object.FindObjectsOfType<GiftRemindDialog>().Single();
        // dialogContext is a private field of the generic Dialog base, so it is looked up on
        // Dialog<GiftRemindDialogContext>; GetField on the derived type does not return a base
        // class's private fields.
        var context = (GiftRemindDialogContext)typeof(Dialog<GiftRemindDialogContext>)
            .GetField("dialogContext", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gift);
        Assert.True(context.IsFromNotify);
        Assert.NotEqual(BallType.None, context.BallType);
    }

    [Fact]
    public void J03_ATransitionLoadsItsSceneAndRefusesASecondNavigation()
    {
        TestGame.Boot();
        Commands.Run("tap HomeController.OnSettingsClicked");
        Assert.True(TransitionHelper.Instance.IsTransitionAnimating());
        // This tap comes while the Settings transition is still animating and must be ignored:
        // after the wait the scene is Settings, not a level.
        Commands.Run("tap HomeController.OnStartClick");
        Commands.Run("wait 1");
        Assert.Equal("Settings", Scene);
        Assert.False(TransitionHelper.Instance.IsTransitionAnimating());
        // GetScreenshotAndGo is a coroutine and does nothing until started on the helper; here it
        // brings the home back and ends the animating state.
        TransitionHelper.Instance.StartCoroutine(TransitionHelper.Instance.GetScreenshotAndGo("HomeNew", true));
        Commands.Run("wait 1");
        Assert.Equal("HomeNew", Scene);
        Assert.False(TransitionHelper.Instance.IsTransitionAnimating());
    }

    [Fact]
    public void GoBackLeadsFromALevelThroughTheListsHomeAndFromAChallengeHome()
    {
        TestGame.Boot();
        Commands.Run("tap HomeController.OnStartClick");
        var path = new System.Collections.Generic.List<string>();
        // Each pass records the scene once its transition has settled, then goes back one step, so
        // path holds the scene before each GoBack.
        for (int i = 0; i < 4; i++)
        {
            Commands.Run("wait 1");
            path.Add(Scene);
            SceneNavigator.GoBack();
        }
        Assert.Equal(new[] { "Level141", "LevelList", "ChapterList", "HomeNew" }, path);
        Commands.Run("wait 1");
        // From a challenge a single GoBack returns straight to the home.
        SceneNavigator.StartChallenge(1);
        Commands.Run("wait 1");
        SceneNavigator.GoBack();
        Commands.Run("wait 1");
        Assert.Equal("HomeNew", Scene);
    }

    [Fact]
    public void J04_ANewPlayersHomeHidesShopVipCoinsAndChallenge()
    {
        // Even with challenge 2 saved at chapter 2, a first-time player gets no challenge button;
        // the icon and badge show and the info text ends with that chapter.
        TestGame.Boot(() => { PlayerPrefs.SetInt("last_challenge_id", 2); PlayerPrefs.SetInt("challenge_chapter_2", 2); });
        Assert.All(new[] { "shopButton", "removeAdButton", "cointText", "challengeButton" }, n => Assert.False(Shown(n)));
        Assert.True(Shown("badge"));
        Assert.True(Shown("challengeIcon"));
        Assert.EndsWith(" 2", GameObject.Find("challengeInfoText").GetComponent<Text>().text);
    }

    // the level table holds the 60 levels after the tutorial that unlock the challenges
    [Fact]
    public void J04_EveryLevelWonShowsTheChallengeButtonWhichOpensTheList()
    {
        TestGame.Boot(() => Returning(GameRecord.MaxLevelCount));
        Assert.True(Shown("challengeButton"));
        Commands.Run("tap HomeController.OnChallengeClicked");
        Commands.Run("wait 2");
        Assert.Equal("ChallengeList", Scene);
    }

    /// <summary>
    /// Passing 12 shows no VIP button and 13 does; only 23 also opens the free-coins gift when the
    /// object named button is tapped, while the shop button and coin text show in all three.
    /// </summary>
    [Theory]
    [InlineData(12, false, false)]
    [InlineData(13, true, false)]
    [InlineData(23, true, true)]
    public void VipShowsFromDisplayLevel10AndTheCoinGiftFrom20(int passed, bool vip, bool gift)
    {
        TestGame.Boot(() => Returning(passed));
        Assert.True(Shown("shopButton") && Shown("cointText"));
        Assert.Equal(vip, Shown("removeAdButton"));
        Commands.Run("tap button");
        Assert.Equal(gift, Dialogs.Contains("FreeCoinsGiftDialog"));
    }

    [Fact]
    public void J05_TapToStartSavesTheFirstPlayAndLoadsTheCurrentLevel()
    {
        TestGame.Boot();
        Commands.Run("tap HomeController.OnStartClick");
        Commands.Run("wait 1");
        Assert.Equal("Level141", Scene);
        Assert.False(CPlayerPrefs.IsFirstTimePlay());
        // The second boot keeps the first-play flag cleared and saves 5 as the current level; a
        // start_game event alone then loads that level's scene, Level2.
        TestGame.Boot(() => { Returning(4); GameRecord.CurrentLevel = 5; GameRecord.Save(); });
        Reg.EventDispatcher.DispatchEvent("start_game");
        Commands.Run("wait 1");
        Assert.Equal("Level2", Scene);
    }

    // the buttons the home scenes hold are tapped by name, the other handlers as their missing buttons would call them
    [Theory]
    [InlineData("HomeController.OnSettingsClicked", "Settings")]
    [InlineData("challengeButton", "ChallengeList")]
    [InlineData("HomeController.OnInkButtonClicked", "ShopDialog")]
    [InlineData("shopButton", "InkBottlesShopDialog")]
    [InlineData("removeAdButton", "VIPDialog")]
    public void J06_HomeButtonsOpenTheirPageOrDialog(string tap, string opened)
    {
        // Both home scenes are checked with the same save of 66 won levels, rebooting before each
        // so the first pass leaves nothing behind.
        foreach (var home in new[] { "HomeNew", "Home" })
        {
            TestGame.Boot(() => Returning(66));
            SceneManager.LoadScene(home);
            Commands.Run("wait 1");
            Assert.Equal("", Commands.Run("tap " + tap));
            Commands.Run("wait 1");
            // Appending the scene lets opened name either a dialog type or the scene the tap moved
            // to.
            Assert.Contains(opened, Dialogs.Append(Scene));
        }
    }
}
