/*
 * Opens each in-level dialog directly inside a level scene, drives it by tapping its handlers and
 * advancing time, and checks what it shows in the dump, whether it pauses the game through
 * Time.timeScale, what it spends or saves, and which callback or event it fires and how often.
 * InLevel is the usual setup: it boots, wins passed levels, adds coins and loads level passed + 1.
 * Counters are plain fields or locals bumped by listeners, such as events for dispatched AppEvents
 * and hints for Reg.OnHintCost, so each test reads how many times a path ran.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The dialogs the (missing) level flow opens, each opened by its own public call inside a loaded level scene.
public class InLevelDialogTests
{
    /// <summary>
    /// Bumped by every listener Count adds; xUnit's new instance per test starts it at zero.
    /// </summary>
    int events;

    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// True while at least one object of type T exists; Open&lt;Dialog&gt;() checks for any dialog
    /// at all.
    /// </summary>
    static bool Open<T>() where T : Object => Object.FindObjectsOfType<T>().Any();

    // a saved game with `passed` levels won and some coins, playing level passed + 1 in its scene
    void InLevel(int passed = 7, int coins = 0)
    {
        TestGame.Boot();
        GameRecord.Win(passed);
        GameRecord.AddCoins(coins);
        // With the default of 7 won this loads level 8; the wait lets the scene finish loading
        // before a dialog is opened in it.
        SceneNavigator.GotoLevel(passed + 1, false);
        Commands.Run("wait 1");
    }

    /// <summary>
    /// Subscribes to the named AppEvent so each dispatch adds one to events.
    /// </summary>
    void Count(string name) => Reg.EventDispatcher.AddEventListener<AppEvent>(name, e => events++);

    static void Pause(bool challenge = false)
    {
        // The flag is handed to PauseDialogContext; with true the level-list button leads to the
        // challenge list, as the leave test expects.
        DialogUtil.ShowDialogWithContext("PauseDialog", new PauseDialogContext(challenge));
        Commands.Run("wait 1");
    }

    [Fact]
    public void J39_PausePausesSwitchesSoundAndMusicResumesAndRetries()
    {
        TestGame.Boot();
        Commands.Run("tap HomeController.OnStartClick");
        Commands.Run("wait 2");
        Assert.Equal(GameRecord.GetLevelName(1), Scene);
        Count("restart_game");
        Pause();
        // An open pause dialog stops game time; resume and retry must both set timeScale back to
        // 1.
        Assert.Equal(0, Time.timeScale);
        bool sound = GameOptions.Instance.IsSoundOn, music = GameOptions.Instance.IsMusicOn;
        Commands.Run("tap PauseDialog.OnSoundClicked");
        Commands.Run("tap PauseDialog.OnMusicClicked");
        // Each toggle flips its option and saves it as 1 or 0 under its own pref key.
        Assert.Equal((!sound, !music), (PlayerPrefs.GetInt("game_option_sound_on") == 1, PlayerPrefs.GetInt("game_option_music_on") == 1));
        // Said collects the output written during the tap; the analytics record must name the
        // pause page, the pause_play click and the current level scene.
        var said = TestGame.Said(() => Commands.Run("tap PauseDialog.OnResumeClicked"));
        Assert.Contains("\"page\":\"pause\",\"click_name\":\"pause_play\",\"level_name\":\"" + Scene + "\"", said);
        Assert.Equal((false, 1f), (Open<PauseDialog>(), Time.timeScale));

        Pause();
        Commands.Run("tap PauseDialog.OnRetryClicked");
        // Retry fires restart_game exactly once, closes the dialog and restarts time.
        Assert.Equal((1, false, 1f), (events, Open<PauseDialog>(), Time.timeScale));
    }

    [Theory]
    [InlineData(false, "OnLevelListClicked", "LevelList")]
    [InlineData(false, "OnHomeClicked", "HomeNew")]
    [InlineData(false, "OnChallengeClicked", "ChallengeList")]
    [InlineData(true, "OnLevelListClicked", "ChallengeList")]
    [InlineData(true, "OnNormalLevelClicked", "Level5")]   // level 8 is Level5
    public void J39_PauseLeavesTheLevelResettingItsFlags(bool challenge, string button, string scene)
    {
        InLevel();
        SceneNavigator.mIsChallenge = challenge;
        // Both in-level flags are set before leaving; leaving a normal level resets them to false,
        // leaving a challenge keeps them, and mIsChallenge stays true only when the exit lands on
        // the challenge list.
        UserBehaviour.Instance.RecordFloatHintShow(true);
        UserBehaviour.Instance.SetSkipLevelEnable(true);
        Pause(challenge);
        Commands.Run("tap PauseDialog." + button);
        Commands.Run("wait 2");
        Assert.Equal(scene, Scene);
        Assert.Equal(scene == "ChallengeList", SceneNavigator.mIsChallenge);
        Assert.Equal((challenge, challenge), (UserBehaviour.Instance.IsFloatHintShow(), UserBehaviour.Instance.IsSkipLevelEnable()));
    }

    [Theory]
    [InlineData(7, "Level9", 8)]             // level 8 won, level 9 opened
    [InlineData(66, "ChapterList", 66)]      // the last level: the chapter list, not won
    public void J40_SkipWinsTheLevelAndOpensTheNext(int passed, string scene, int maxPassed)
    {
        InLevel(passed);
        UserBehaviour.Instance.SetSkipLevelEnable(true);
        // Spawns the skip button into the level and waits so it is active before it is tapped by
        // its object name, skipButton.
        Host.Spawn<SkipButton>("SkipButton");
        Commands.Run("wait 1");
        Commands.Run("tap skipButton");
        Commands.Run("wait 2");
        // Level 9's scene name is looked up through GetLevelName rather than written out.
        Assert.Equal(scene == "Level9" ? GameRecord.GetLevelName(9) : scene, Scene);
        // The saved game_record JSON must hold max_passed_level 8 after skipping level 8, and 66
        // unchanged in the last-level case.
        Assert.Contains("\"max_passed_level\":" + maxPassed, PlayerPrefs.GetString("game_record"));
        Assert.False(UserBehaviour.Instance.IsSkipLevelEnable());
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]    // "don't remind again" unticked: the choice is not kept
    public void J41_HintRemindSpends200CoinsForTheHint(bool untick, int kept)
    {
        // 300 coins cover the 200 the hint costs, leaving 100.
        InLevel(coins: 300);
        int hints = 0;
        Reg.OnHintCost += () => hints++;
        DialogUtil.ShowDialog("HintRemindDialog");
        Commands.Run("wait 1");
        Assert.Equal(0, Time.timeScale);
        // The NoRemind tap makes shown_cost_coins_for_hint 0 instead of 1, while the
        // ever-used-hint pref is 1 either way.
        if (untick) Commands.Run("tap HintRemindDialog.OnNoRemindClicked");
        Commands.Run("tap HintRemindDialog.OnCostButtonClick");
        // One OnHintCost call, 100 coins left and time running again after the cost button.
        Assert.Equal((100, 1, 1f), (GameRecord.CoinsVolume, hints, Time.timeScale));
        Assert.Equal((kept, 1), (PlayerPrefs.GetInt("shown_cost_coins_for_hint"), PlayerPrefs.GetInt(PrefKeys.PREF_KEY_EVER_USED_HINT)));
        Assert.False(Open<HintRemindDialog>());
    }

    [Fact]
    public void J41_FloatHintByVideoGivesTheHintOnce()
    {
        InLevel();
        int hints = 0;
        Reg.OnHintCost += () => hints++;
        var anim = Host.Spawn<FloatHintAnim>("FloatHintAnim");
        Commands.Run("wait 0.1");
        // Started with false after a 0.1 s wait, the animation shows the video variant, whose
        // price text reads Free.
        anim.StartAnim(false);
        Assert.Contains("cointText \"Free\"", Commands.Run("dump"));
        Commands.Run("wait 2");
        // Two taps in one frame and a third 0.2 s later still give just one hint, after which the
        // watch-time pref is saved and the animation is gone.
        Commands.Run("tap clickArea");
        Commands.Run("tap clickArea");
        Commands.Run("wait 0.2");
        Commands.Run("tap clickArea");
        Commands.Run("wait 1");
        Assert.Equal((1, true, false), (hints, PlayerPrefs.HasKey("last_watch_video_ad_time"), Open<FloatHintAnim>()));

        // a video that outlasts the countdown still gives its hint
        var ad = AppHintRewardAd.TopHint;
        // Holding the ad's two callbacks and clearing them keeps the reward from arriving on its
        // own; the test calls them by hand after a 12 s wait, as a video that ends late would.
        Action rewarded = ad.OnVideoRewarded, closed = ad.OnVideoClosed;
        ad.OnVideoRewarded = ad.OnVideoClosed = null;
        anim = Host.Spawn<FloatHintAnim>("FloatHintAnim");
        Commands.Run("wait 0.1");
        anim.StartAnim(false);
        Commands.Run("wait 2");
        Commands.Run("tap clickArea");
        Commands.Run("wait 12");
        rewarded();
        closed();
        Commands.Run("wait 1");
        // hints reaches 2: one from the first video and one from the late reward.
        Assert.Equal((2, false), (hints, Open<FloatHintAnim>()));
    }

    [Fact]
    public void J41_FloatHintForCoinsCallsItsListenerAndTheProgressItsActionAtTheEnd()
    {
        InLevel();
        bool clicked = false, ended = false;
        var anim = Host.Spawn<FloatHintAnim>("FloatHintAnim");
        // The listener registered here must run when the coin variant, priced at 100, is tapped.
        anim.RegisterClickListener(() => clicked = true);
        Commands.Run("wait 0.1");
        anim.StartAnim(true);
        Assert.Contains("cointText \"100\"", Commands.Run("dump"));
        Commands.Run("tap clickArea");
        Assert.True(clicked);

        // The progress animation must call its end action after more than 6 s and no later than
        // 6.5 s.
        Host.Spawn<FloatHintProgressAnim>("FloatHintProgressAnim").StartAnim(() => ended = true);
        Commands.Run("wait 6");
        Assert.False(ended);
        Commands.Run("wait 0.5");
        Assert.True(ended);
    }

    /// <summary>
    /// Holds the win page context Offer hands on, so a test can read ShowGameCenter after the offer
    /// closes.
    /// </summary>
    static WinPageDialogContext win;

    // the "more solutions" / continue offer, handing the win page's context on
    static void Offer(string name, int style = 0)
    {
        win = new WinPageDialogContext(true, 50, 1, 2, false, false, false, GiftType.None, null);
        if (name == "MoreSolutionDialog2") DialogUtil.ShowDialogWithContext(name, new MoreSolutionDialog2Context(8, 2, win));
        else
        {
            ChallengeInfos.Instance.StartChallenge(1);  // the continue offer of a challenge
            DialogUtil.ShowDialogWithContext(name, new NewMoreSolutionDialogContext(8, 2, style, win));
        }
        // Half a second lets the offer open before the dump.
        Commands.Run("wait 0.5");
    }

    [Theory]
    [InlineData("MoreSolutionDialog2", "OnVideoButtonClicked", 0, true)]
    [InlineData("MoreSolutionDialog2", "OnSkipButtonClicked", 0, false)]
    [InlineData("NewMoreSolutionDialog", "OnVideoButtonClicked", 0, true)]
    [InlineData("NewMoreSolutionDialog", "OnUseCoinButtonClicked", 100, true)]
    public void J41_MoreSolutionsHandTheWinOnByVideoCoinsOrSkip(string name, string button, int coinsLeft, bool gameCenter)
    {
        InLevel(coins: 300);
        Offer(name);
        var screen = Commands.Run("dump");
        // The two dialogs print the level in different case, LEVEL 5 and Level 5, for the 8 given
        // to their context.
        Assert.Contains("levelText \"" + (name == "MoreSolutionDialog2" ? "LEVEL 5" : "Level 5") + "\"", screen);
        Assert.Equal(2, Object.FindObjectsOfType<Image>().Count(i => i.sprite?.name == "starFill"));
        // Said also catches errors written during the tap and the wait, so any Exception text
        // fails the test.
        var said = TestGame.Said(() => { Commands.Run("tap " + name + "." + button); Commands.Run("wait 1"); });
        Assert.DoesNotContain("Exception", said);
        Assert.False(Open<Dialog>());
        // coinsLeft 0 means nothing is spent, so 300 remain; the coin button leaves 100 after its
        // 200. Every button but Skip sets ShowGameCenter on the win context.
        Assert.Equal((coinsLeft == 0 ? 300 : coinsLeft, gameCenter), (GameRecord.CoinsVolume, win.ShowGameCenter));
    }

    [Theory]
    [InlineData(0, false)]   // style 0 counts 8 s down, then goes on without the offer
    [InlineData(1, true)]    // style 1 waits
    public void NewMoreSolutionCountsDownOnlyInStyle0(int style, bool open)
    {
        InLevel();
        Offer("NewMoreSolutionDialog", style);
        // At 8 s the style 0 offer has closed by itself without setting ShowGameCenter; the style
        // 1 offer is still open.
        Commands.Run("wait 8");
        Assert.Equal(open, Open<NewMoreSolutionDialog>());
        Assert.False(win.ShowGameCenter);
        if (!open) return;
        Commands.Run("tap NewMoreSolutionDialog.OnUseCoinButtonClicked");  // too few coins: the shop, closed again
        Commands.Run("tap ShopDialog.OnCloseClicked");
        // Nine seconds after the shop closes the style 1 offer is still open, so no countdown has
        // begun.
        Commands.Run("wait 9");
        Assert.True(Open<NewMoreSolutionDialog>());
    }

    [Fact]
    public void NewMoreSolutionShortOfCoinsHoldsTheCountdownWhileTheShopIsOpen()
    {
        // 150 coins fall short of the 200 the coin button needs, so the tap opens the shop and
        // spends nothing.
        InLevel(coins: 150);
        Offer("NewMoreSolutionDialog");
        Commands.Run("tap NewMoreSolutionDialog.OnUseCoinButtonClicked");
        Commands.Run("wait 9");
        Assert.Equal((true, true, 150), (Open<ShopDialog>(), Open<NewMoreSolutionDialog>(), GameRecord.CoinsVolume));
        Commands.Run("tap ShopDialog.OnCloseClicked");
        // The offer stays open through 7.5 s after the shop closes and is gone 1 s later, so its
        // countdown did not run out while the shop was open.
        Commands.Run("wait 7.5");
        Assert.True(Open<NewMoreSolutionDialog>());
        Commands.Run("wait 1");
        Assert.False(Open<NewMoreSolutionDialog>());
    }

    [Theory]
    [InlineData(300, 100, false)]
    [InlineData(150, 150, true)]    // too few: the coin shop, the dialog stays
    public void J41_WatchPlayBackFor200Coins(int coins, int left, bool stays)
    {
        InLevel(coins: coins);
        WatchCommunityEventType? watched = null;
        // The listener keeps the event's data so the test can check which watch type was sent.
        Reg.EventDispatcher.AddEventListener<AppEvent<WatchCommunityEventType>>("watch_play_video", e => watched = e.data);
        DialogUtil.ShowDialogWithContext("WatchPlayBackDialog", new WatchPlayBackDialogContext(WatchCommunityEventType.GoToCommunity));
        Commands.Run("wait 1");
        Assert.Equal(0, Time.timeScale);
        Commands.Run("tap WatchPlayBackDialog.OnCostButtonClick");
        Commands.Run("wait 1");
        // With 300 coins 200 are spent, the dialog closes and the event carries GoToCommunity;
        // with 150 the shop opens, the dialog stays and no event fires, leaving watched null.
        Assert.Equal((left, stays, stays), (GameRecord.CoinsVolume, Open<WatchPlayBackDialog>(), Open<ShopDialog>()));
        Assert.Equal(stays ? null : WatchCommunityEventType.GoToCommunity, watched);
    }

    [Fact]
    public void CommunityVisitsCountAgainOnANewDay()
    {
        // The stored visit time is one day (86400 s) before now, so the old count of 3 does not
        // hold back today: all 3 remain, and one visit leaves 2.
        TestGame.Boot(() => { PlayerPrefs.SetInt("us_visit_community_count", 3); PlayerPrefs.SetInt("us_visit_community_time", Utils.TimeUtil.GetCurentUnixTimeStamp() - 86400); });
        Assert.Equal(3, UserStrategy.GetRemainingVisitCommunityCount());
        UserStrategy.VisitCommunity();
        Assert.Equal(2, UserStrategy.GetRemainingVisitCommunityCount());
    }

    [Fact]
    public void J42_HardLevelShowsThePassRateAndClosesItself()
    {
        InLevel();
        DialogUtil.ShowDialogWithContext("HardLevelDialog", new HardLevelDialogContext(12.5f));
        Commands.Run("wait 1");
        // 12.5 appears as a percentage in the subtitle; the dialog pauses time, then closes itself
        // within 3 s and restores timeScale 1.
        Assert.Contains("subTitle \"Only 12.5% of players passed\"", Commands.Run("dump"));
        Assert.Equal(0, Time.timeScale);
        Commands.Run("wait 3");
        Assert.Equal((false, 1f), (Open<HardLevelDialog>(), Time.timeScale));
    }

    [Theory]
    [InlineData("InkLimitRemindDialog", "OnPlayClicked", "30ml")]
    [InlineData("MissionRemindDialog", "OnButtonClick", "x 30")]
    public void J42_LimitRemindersPauseShowTheLimitAndCallBackOnClose(string name, string button, string text)
    {
        InLevel();
        int calls = 0;
        // Each context takes the limit, 30, and a callback; the ink dialog shows it as 30ml, the
        // mission dialog as x 30.
        if (name == "InkLimitRemindDialog") DialogUtil.ShowDialogWithContext(name, new InkLimitRemindDialogContext(30, () => calls++));
        else DialogUtil.ShowDialogWithContext(name, new MissionRemindDialogContext(30, () => calls++));
        Commands.Run("wait 1");
        Assert.Contains("limitedNum \"" + text + "\"", Commands.Run("dump"));
        Assert.Equal(0, Time.timeScale);
        Commands.Run("tap " + name + "." + button);
        // One callback, time running again and no dialog left after the single button tap.
        Assert.Equal((1, 1f, false), (calls, Time.timeScale, Open<Dialog>()));
    }

    [Fact]
    public void J42_PassLevelReminderClosesToTheLevelList()
    {
        InLevel();
        DialogUtil.ShowDialog("PassLevelReminderDialog");
        Commands.Run("wait 1");
        Assert.Equal(0, Time.timeScale);
        Commands.Run("tap PassLevelReminderDialog.OnCloseClicked");
        Commands.Run("wait 2");
        // The list opens targeting level 8, the one being played after 7 were won.
        Assert.Equal(("LevelList", 8, 1f), (Scene, SceneNavigator.mTargetLevel, Time.timeScale));
    }

    [Theory]
    [InlineData("Toast", "2")]
    [InlineData("LoadingDialog", "0.8")]
    [InlineData("StickmanEnterTip", "3.3")]   // once, after it slid out
    public void J42_TimedTipsShowTheirTextThenCloseAndCallBackOnce(string name, string seconds)
    {
        InLevel();
        int calls = 0;
        if (name == "Toast") Toast.ShowToast("Well done", () => calls++);
        else if (name == "LoadingDialog") LoadingDialog.ShowDialog(1, () => calls++);
        else StickmanEnterTip.ShowTip("Well done", () => calls++);
        // Each tip is still open after its listed time (2 s for a toast, 0.8 s for loading, 3.3 s
        // for the stickman tip) and closed 1 s later with its callback run once; only the loading
        // dialog shows no text.
        Commands.Run("wait " + seconds);
        Assert.True(Open<Dialog>());
        Assert.Equal(name != "LoadingDialog", Commands.Run("dump").Contains("\"Well done\""));
        Commands.Run("wait 1");
        Assert.Equal((1, 1f, false), (calls, Time.timeScale, Open<Dialog>()));
    }

    [Fact]
    public void J42_StickmanTipTypesItsTextAndClosesOnItsButton()
    {
        InLevel();
        int calls = 0;
        StickmanTip.ShowTip("Draw a line", () => calls++);
        Commands.Run("wait 0.5");
        Assert.Equal(0, Time.timeScale);
        // At 0.5 s the tip is shown with time paused but its text not yet fully typed; by 2.5 s
        // the whole text shows.
        Assert.DoesNotContain("\"Draw a line\"", Commands.Run("dump"));
        Commands.Run("wait 2");
        Assert.Contains("tipText \"Draw a line\"", Commands.Run("dump"));
        // a second close in the same frame (a second finger) dismisses once
        Object.FindObjectOfType<StickmanTip>().Close();
        Commands.Run("tap closeBtn");
        Commands.Run("wait 1");
        Assert.Equal((1, 1f, false), (calls, Time.timeScale, Open<Dialog>()));
    }

    [Fact]
    public void J42_StickmanGuideClosesEveryDialogOnOk()
    {
        InLevel();
        Toast.ShowToast("Hi", null);
        // The toast opened before the guide shows that OK closes other dialogs as well.
        StickmanGuideDialog.ShowDialog();
        Commands.Run("wait 1");
        Assert.Equal(0, Time.timeScale);
        Commands.Run("tap StickmanGuideDialog.OnOKButtonClick");
        Commands.Run("wait 0.1");
        Assert.Equal((1f, false), (Time.timeScale, Open<Dialog>()));
    }

    [Fact]
    public void J43_VideoPlayerPlaysPausesSeeksAndClosesAtTheEnd()
    {
        InLevel();
        DialogUtil.ShowDialogWithContext("VideoPlayerDialog", new VideoPlayerContext("https://example.com/solution.mp4"));
        // The stub player reports a 10 s clip (300 frames at 30 per second); after 1.1 s about 1 s
        // has played, shown as 00:01 / 00:10.
        Commands.Run("wait 1.1");
        var video = Object.FindObjectOfType<UnityEngine.Video.VideoPlayer>();
        Assert.Equal("https://example.com/solution.mp4", video.url);
        Assert.Contains("timeText \"00:01 / 00:10\"", Commands.Run("dump"));
        // The first play tap pauses playback and brings up the big play button.
        Commands.Run("tap VideoPlayerDialog.OnPlayClicked");
        Commands.Run("wait 1");
        Assert.Equal((false, true), (video.isPlaying, GameObject.Find("bigPlayButton") != null));
        Commands.Run("tap VideoPlayerDialog.OnPlayClicked");
        // Setting the slider to 9 and calling its handler seeks to 9 s; 0.5 s later the text reads
        // 00:09, and 1 s after that the 10 s clip has ended, closing the dialog and releasing its
        // render texture.
        Object.FindObjectOfType<Slider>().value = 9;
        Commands.Run("tap VideoPlayerDialog.OnSliderValueChanged");
        Commands.Run("wait 0.5");
        Assert.Contains("timeText \"00:09 / 00:10\"", Commands.Run("dump"));
        Commands.Run("wait 1");
        Assert.False(Open<VideoPlayerDialog>());
        Assert.False(video.targetTexture.IsCreated());
    }

    [Theory]
    [InlineData("9.9")]                     // the clip (10 s) ends, then the fade
    [InlineData("1", "OnCloseClicked")]
    public void J43_GuideVideoPlaysThenFadesOutAndFinishesTheGuide(string seconds, string button = null)
    {
        InLevel();
        // Counts the event that marks the guide finished.
        Count("stage_guide_1_finished");
        DialogUtil.ShowDialog("GuideVideoDialog");
        Commands.Run("wait 0.5");
        Assert.True(GameObject.Find("bgAudio").GetComponent<AudioSource>().isPlaying);
        // The first play tap pauses both the video and the background audio; the second resumes
        // them.
        Commands.Run("tap GuideVideoDialog.OnPlayClicked");
        Assert.False(Object.FindObjectOfType<UnityEngine.Video.VideoPlayer>().isPlaying);
        Assert.False(GameObject.Find("bgAudio").GetComponent<AudioSource>().isPlaying);
        Commands.Run("tap GuideVideoDialog.OnPlayClicked");
        Commands.Run("wait " + seconds);
        if (button != null) Commands.Run("tap GuideVideoDialog." + button);
        // Neither the clip's end nor the close tap finishes the guide at once; the event and the
        // closing come only within the following second, after the fade.
        Assert.Equal(0, events);
        Commands.Run("wait 1");
        Assert.Equal((1, false), (events, Open<GuideVideoDialog>()));
    }
}
