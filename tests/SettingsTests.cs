/*
 * Drives the settings page through text commands against a booted game, then checks the screen
 * dump, stored prefs and live singletons. Each test opens the page with Settings, which can seed
 * prefs during boot, and most then tap controls by object or handler name. The switch and language
 * tests call Restart and then look again, so they rely on values written before Restart still
 * being read after it. Login, VIP trial, cloud save and the outbound links are checked through
 * events, toasts and the objects that are shown.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// The prefs callback runs during boot, so seeded coins or wins exist before the page reads
    /// them; boot false opens the page in the game already running, as after Restart. The returned
    /// dump is the text that tests search for quoted label values.
    /// </summary>
    static string Settings(Action prefs = null, bool boot = true)
    {
        if (boot) TestGame.Boot(prefs);
        Commands.Run("tap HomeController.OnSettingsClicked");
        Commands.Run("wait 2");
        return Commands.Run("dump");
    }

    static void Restart()
    {
        // The game is rebuilt without a prefs callback, so anything the page shows afterwards
        // comes from state stored before the reset; the three-unit wait lets the home page settle
        // before the next tap.
        Host.Reset();
        Commands.Boot();
        Commands.Run("wait 3");
    }

    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// GameObject.Find returns null when the music source is absent, so this property throws in
    /// that case rather than returning false.
    /// </summary>
    static bool MusicPlaying => GameObject.Find("AudioManager(Clone)/bgmAudioSource").GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void J13_SwitchesFlipPersistAndSurviveARestart()
    {
        Settings();
        Assert.True(Shown("soundSwitch/onHandleImage"));
        // Each switch is tapped once from its default-on state, so each ends off.
        foreach (var s in new[] { "soundSwitch", "musicSwitch", "notificationSwitch" }) Commands.Run("tap " + s);
        // The default of 1 would read as on if the key were missing, so 0 proves the tap wrote the
        // off value.
        Assert.Equal(0, PlayerPrefs.GetInt("game_option_sound_on", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("game_option_music_on", 1));
        Assert.False(PlatformUtils.IsNotificationOn());
        Assert.False(MusicPlaying);
        Restart();
        Settings(boot: false);
        Assert.False(GameOptions.Instance.IsSoundOn);
        Assert.True(Shown("soundSwitch/offHandleImage") && Shown("notificationSwitch/offHandleImage"));
        // Music was stored off, so one tap turns it back on, and the background source must start
        // playing again.
        Commands.Run("tap musicSwitch");
        Assert.True(GameOptions.Instance.IsMusicOn);
        Assert.True(MusicPlaying);
    }

    [Fact]
    public void J14_ALanguageChoiceRelabelsThePageAndIsKept()
    {
        Assert.Contains("langText \"English\"", Settings());
        Commands.Run("tap SettingsController.OnLangClicked");
        Commands.Run("tap LangDialog.OnLangSelected zh");
        Commands.Run("wait 1");
        var screen = Commands.Run("dump");
        Assert.Contains("langText \"中文\"", screen);
        Assert.Contains("title \"设置\"", screen);
        Assert.DoesNotContain("LangDialog", screen);
        Restart();
        // After the restart the stored choice drives lookups; Format puts 7 into the level
        // template.
        Assert.Equal("关卡", LocalizedText.Text("level"));
        Assert.Equal("前往第7关", LocalizedText.Format("go_to_level_0", 7));
    }

    [Fact]
    public void J15_CloudSaveBringsTheSavedCoinsAndProgressBack()
    {
        // Seeds 300 coins and a win at level 4 before the page opens, so the upload captures
        // exactly these values.
        Settings(() => { GameRecord.AddCoins(300); GameRecord.Win(4); });
        Assert.False(Shown("saveButton"));
        Commands.Run("tap fbConnectObject");
        Commands.Run("wait 1");
        Assert.True(Shown("saveButton") && Shown("loadButton"));
        Assert.False(Shown("fbConnectObject"));
        Assert.Contains("toast: Upload successful", TestGame.Said(() => { Commands.Run("tap saveButton"); Commands.Run("wait 1"); }));
        // The local record is changed after the upload (300 - 200 = 100 coins, max level 9), so
        // reading 300 and 4 afterwards shows the load replaced the record.
        GameRecord.CostCoins(200);
        GameRecord.Win(9);
        Commands.Run("tap loadButton");
        Commands.Run("wait 1");
        Assert.Equal(300, GameRecord.CoinsVolume);
        Assert.Equal(4, GameRecord.MaxPassedLevel);
        Assert.False(Shown("LoadingPanel(Clone)"));
    }

    [Fact]
    public void ALoadWithNothingSavedKeepsTheRecord()
    {
        // Nothing is uploaded here, so the load finds no save and the 300 seeded coins must stay.
        Settings(() => GameRecord.AddCoins(300));
        Commands.Run("tap fbConnectObject");
        Commands.Run("wait 1");
        Commands.Run("tap loadButton");
        Commands.Run("wait 1");
        Assert.Equal(300, GameRecord.CoinsVolume);
        Assert.False(Shown("LoadingPanel(Clone)"));
    }

    [Fact]
    public void J16_LoginShowsThePlayerAndTheTrialStaysUnpaid()
    {
        Settings();
        Assert.True(Shown("loginButton"));
        Assert.False(Shown("trailVIPButton"));
        Commands.Run("tap loginButton");
        Commands.Run("wait 1");
        Assert.Contains("userName \"Player\"", Commands.Run("dump"));
        bool failed = false;
        // Billing is unpaid in this test, so the first trial tap must raise payment_failed and
        // leave the trial button in place.
        Reg.EventDispatcher.AddEventListener<AppEvent>("payment_failed", e => failed = true);
        Commands.Run("tap trailVIPButton");
        Commands.Run("wait 1");
        Assert.True(failed);
        Assert.True(Shown("trailVIPButton"));
        Assert.False(Shown("crown"));
        PlatformUtils.TestBillingPaid = true;
        Commands.Run("tap trailVIPButton");
        Commands.Run("wait 1");
        Assert.True(Shown("crown") && !Shown("trailVIPButton"));
    }

    [Fact]
    public void J17_ContactRateShareReachThePlatformAndBackGoesHome()
    {
        Settings();
        var said = TestGame.Said(() =>
        {
            // Handler names are built as On + word + Clicked; Restore produces no link and is
            // checked by the payment controller appearing instead.
            foreach (var m in new[] { "Contact", "Rate", "Share", "Restore" }) Commands.Run("tap SettingsController.On" + m + "Clicked");
        });
        Assert.Contains("link: contact us", said);
        Assert.Contains("link: rate us", said);
        Assert.Contains("link: share app", said);
        Assert.True(Shown("PaymentController"));
        Commands.Run("tap SettingsController.OnBackClicked");
        Commands.Run("wait 2");
        Assert.Equal("HomeNew", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
