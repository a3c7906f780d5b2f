/*
 * Drives the challenge list and the challenge continue dialog through taps and waits on a booted
 * game. Boot also counts restart_game events in restarts, which the continue tests read to tell a
 * restart from giving up. OpenContinueDialog fixes the coin balance, starts challenge 1 and opens
 * the continue dialog, so each continue test begins with that dialog shown.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests
{
    int restarts;

    void Boot(Action prefs = null)
    {
        TestGame.Boot(prefs);
        Reg.EventDispatcher.AddEventListener<AppEvent>("restart_game", e => restarts++);
    }

    // a challenge in its first chapter, with its continue dialog open
    void OpenContinueDialog(int coins)
    {
        Boot();
        // Adds the difference from the booted balance so that the balance ends at coins, e.g. 250
        // in the coin test.
        GameRecord.AddCoins(coins - GameRecord.CoinsVolume);
        ChallengeInfos.Instance.StartChallenge(1);
        DialogUtil.ShowDialogWithContext("ChallengeContinueDialog", new ChallengeClearDialogContext(1));
        Commands.Run("wait 1");
    }

    static bool DialogOpen => UnityEngine.Object.FindObjectsOfType<ChallengeContinueDialog>().Any();

    [Fact]
    public void J45_ListShowsEachChallengeBackGoesHomeAndACellStartsItsSavedChapter()
    {
        Boot(() => PlayerPrefs.SetInt("challenge_chapter_2", 2));
        var home = SceneManager.GetActiveScene().name;
        Commands.Run("tap HomeController.OnChallengeClicked");
        Commands.Run("wait 1");
        Commands.Run("tap ChallengeListController.OnBackClicked");
        Commands.Run("wait 1");
        Assert.Equal(home, SceneManager.GetActiveScene().name);
        Commands.Run("tap HomeController.OnChallengeClicked");
        Commands.Run("wait 1");
        var screen = Commands.Run("dump");
        Assert.StartsWith("screen: ChallengeList", screen);
        // Split yields one more piece than there are matches, so Length - 1 counts the
        // ChallengeCell clones: five.
        Assert.Equal(5, screen.Split("ChallengeCell(Clone)").Length - 1);
        Assert.Contains("\"Challenge 2\"", screen);
        Assert.Contains(" 2/3\"", screen);
        Assert.False(CPlayerPrefs.IsChallengeNewChange());

        // The cell at index 1 is expected to be challenge 2, whose saved chapter 2 gives the scene
        // Level2004.
        UnityEngine.Object.FindObjectsOfType<ChallengeCell>()[1].GetComponent<Button>().onClick.Invoke();
        Commands.Run("wait 1");
        Assert.Equal("Level2004", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerPrefs.GetInt("last_challenge_id"));
    }

    [Fact]
    public void J46_ContinueForCoinsRestartsAndClampsTheRetryCount()
    {
        OpenContinueDialog(250);
        GameRecord.ChallengeRetryCount = 20;
        Commands.Run("tap ChallengeContinueDialog.OnUseCoinButtonClicked");
        // 250 - 200 leaves 50, so continuing costs 200 coins; the retry count of 20 is brought
        // down to two below the interstitial level count.
        Assert.Equal(50, GameRecord.CoinsVolume);
        Assert.Equal(1, restarts);
        Assert.Equal(ConfigController.GetChallengeInterstialLevelTimes() - 2, GameRecord.ChallengeRetryCount);
        Assert.Equal(2, ChallengeInfos.Instance.GetLeftContinueCount());
        Assert.False(DialogOpen);
    }

    [Fact]
    public void J46_ContinueByVideoRestarts()
    {
        OpenContinueDialog(0);
        Commands.Run("tap ChallengeContinueDialog.OnVideonButtonClick");
        Commands.Run("wait 1");
        Assert.Equal(1, restarts);
        Assert.False(DialogOpen);
    }

    [Fact]
    public void J46_TooFewCoinsPausesTheCountdownForTheShopThenItGivesUp()
    {
        OpenContinueDialog(100);
        Commands.Run("tap ChallengeContinueDialog.OnUseCoinButtonClicked");
        // With 100 coins the tap opens the shop instead and the countdown waits: the dialog is
        // still open after 9 s, then closes within 9 s of the shop closing, with no restart and no
        // coins spent.
        Commands.Run("wait 9");
        Assert.True(DialogOpen);
        Reg.EventDispatcher.DispatchEvent("shop_dialog_closed");
        Commands.Run("wait 9");
        Assert.False(DialogOpen);
        Assert.Equal(0, restarts);
        Assert.Equal(100, GameRecord.CoinsVolume);
    }
}
