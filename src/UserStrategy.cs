/*
 * Static rules that decide which hints, guides, offers and ads to show, based on GameRecord
 * levels, the SceneNavigator challenge flag, remote values from ConfigController, and counters and
 * timestamps kept in PlayerPrefs and CPlayerPrefs. The static constructor calls Launch before the
 * first use of any member, so the launch count is bumped and saved once per run. Many checks read
 * GameRecord.CurrentLevel instead of their argument, so the current level must be set before they
 * are called. Record methods write the counters that later checks read: RecordRetryTimes feeds
 * IsShowInterstialAd, RecordPlayNone3StarTimes feeds IsShowContinuePage, and
 * RecordVideoAdWatchTimes feeds ShouldShowVIPGuideInMainPage.
 */
using System;
using SimpleJSON;
using UnityEngine;
using Utils;

public class UserStrategy
{
    /// <summary>
    /// Number of non-tutorial levels that must be passed before IsChallengeUnlocked returns true.
    /// </summary>
    private const int CHALLENGE_UNLOCKED_LEVELS = 60;

    /// <summary>
    /// Count for this run, set by Launch. It is 1 on the first run because the stored value starts
    /// absent, which reads as 0.
    /// </summary>
    static int launchCount;
        const string PREF_KEY_LAUNCH_COUNT = "us_launch_count";
        const string PREF_KEY_FIRST_LAUNCH_TIME = "us_first_launch_time";

        const string PREF_KEY_FIRST_LOAD_SCREENSHOT_IMAGE = "first_load_screenshot_image";

        const string PREF_KEY_VISIT_COMMUNITY_COUNT = "us_visit_community_count";
        const string PREF_KEY_VISIT_COMMUNITY_TIME = "us_visit_community_time";

        const string PREF_KEY_SHOW_HINT_GUIDE_TIME = "us_show_hint_guide_time";
        /// <summary>
        /// Public key. IsShowRateGuide treats any stored value of 1 or more as already clicked, and
        /// RecordRateBtnClicked stores 1.
        /// </summary>
        public const string PREF_KEY_RATE_BTN_CLICKED = "rate_btn_clicked";

        /// <summary>
        /// Runs before any static member is first used, so every run counts exactly one launch
        /// unless Launch is called again, which adds another.
        /// </summary>
        static UserStrategy()
        {
            Launch();
        }

        public static bool IsFirstLaunch()
        {
            // Launch sets the count to at least 1, so this is true only on the run that stored 1.
            return launchCount <= 1;
        }

        public static void Launch()
        {
            // GetInt returns 0 for a missing key, so a fresh install gets 1 and the next run 2.
            launchCount = PlayerPrefs.GetInt(PREF_KEY_LAUNCH_COUNT) + 1;
            if (launchCount == 1)
            {
                // Ticks are stored as a decimal string because PlayerPrefs has no long setter.
                // GetFirstLaunchTime parses them back.
                PlayerPrefs.SetString(PREF_KEY_FIRST_LAUNCH_TIME, DateTime.Now.Ticks.ToString());
            }

            PlayerPrefs.SetInt(PREF_KEY_LAUNCH_COUNT, launchCount);
            // Save writes to disk now instead of waiting for the application to quit.
            PlayerPrefs.Save();
        }

        public static DateTime GetFirstLaunchTime()
        {
            string s = PlayerPrefs.GetString(PREF_KEY_FIRST_LAUNCH_TIME);
            // With no stored value it falls back to now, so any elapsed time since first launch
            // comes out as about zero.
            if (string.IsNullOrEmpty(s))
            {
                return DateTime.Now;
            }

            // Convert.ToInt64 throws FormatException if the stored string is not numeric.
            long tick = Convert.ToInt64(s);
            return new DateTime(tick);
        }

        public static void SetFreeInkGot(bool isGot)
        {
            // Stored as 1 or 0. IsFreeInkGot reads the same key with a default of 0, which means
            // not got.
            CPlayerPrefs.SetInt("free_ink", isGot ? 1 : 0);
        }

        public static bool IsFreeInkGot()
        {
            return CPlayerPrefs.GetInt("free_ink", 0) == 1;
        }

        public static void RecordUseGiftInkCount()
        {
            // Read, increment and write, so the first call stores 1.
            int count = CPlayerPrefs.GetInt("use_gift_ink_count", 0);
            count += 1;
            CPlayerPrefs.SetInt("use_gift_ink_count", count);
        }

        public static void RecordLastAddGiftInkTime()
        {
            CPlayerPrefs.SetInt("last_get_gift_ink_time", Utils.TimeUtil.GetCurentUnixTimeStamp());
        }

        /// <summary>
        /// 闯关模式是否解锁
        /// </summary>
        /// <returns></returns>
        public static bool IsChallengeUnlocked()
        {
            // Tutorial levels are subtracted first. For example, with TutorialLevelCount 3,
            // MaxPassedLevel must reach 63 before this returns true.
            return GameRecord.MaxPassedLevel - GameRecord.TutorialLevelCount >= CHALLENGE_UNLOCKED_LEVELS;
        }

        public static int GetRemainingVisitCommunityCount()
        {
            // Daily allowance of three visits. VisitCommunity writes the count and time that are
            // read here.
            int totleCount = 3;
            int count = PlayerPrefs.GetInt(PREF_KEY_VISIT_COMMUNITY_COUNT, 0);
            // If no time is stored, nobody has visited yet and the count read above stays at its
            // default of 0.
            if (PlayerPrefs.HasKey(PREF_KEY_VISIT_COMMUNITY_TIME))
            {
                int prevTime = PlayerPrefs.GetInt(PREF_KEY_VISIT_COMMUNITY_TIME);
                int t = Utils.TimeUtil.GetCurentUnixTimeStamp();
                // When IsLater(now, prevTime) holds, the stored count is treated as 0 here without
                // being written back. VisitCommunity performs the real reset.
                if (Utils.TimeUtil.IsLater(t, prevTime))
                {
                    count = 0;
                }
            }

            // Clamped at 0. For example, a count of 1 gives 2 and a count of 5 gives 0.
            return (count >= totleCount ? 0 : totleCount - count);
        }

        public static void VisitCommunity()
        {
            int time = Utils.TimeUtil.GetCurentUnixTimeStamp();
            bool isNewDay = PlayerPrefs.HasKey(PREF_KEY_VISIT_COMMUNITY_TIME) && Utils.TimeUtil.IsLater(time, PlayerPrefs.GetInt(PREF_KEY_VISIT_COMMUNITY_TIME));
            PlayerPrefs.SetInt(PREF_KEY_VISIT_COMMUNITY_TIME, time);

            // For example, a stored count of 2 in the same period becomes 3, and after IsLater
            // fires it restarts at 1.
            int count = isNewDay ? 0 : PlayerPrefs.GetInt(PREF_KEY_VISIT_COMMUNITY_COUNT, 0);
            PlayerPrefs.SetInt(PREF_KEY_VISIT_COMMUNITY_COUNT, count + 1);
            PlayerPrefs.Save();
        }

        public static int CalculateAnimCoins(int coins)
        {
            // Coins divided by 50 and clamped to 3..20. For example, 100 gives 2, raised to 3; 500
            // gives 10; 2000 gives 40, lowered to 20. Integer division truncates, and negative
            // input gives 3.
            return Mathf.Max(Mathf.Min(coins / 50, 20), 3);
        }

        public static bool IsFirstLoadScreenImage()
        {
            // The key reads 0 until RecordIsNotFirstLoadScreenImage stores 1, after which this
            // returns false.
            return PlayerPrefs.GetInt(PREF_KEY_FIRST_LOAD_SCREENSHOT_IMAGE, 0) == 0;
        }

        public static void RecordIsNotFirstLoadScreenImage()
        {
            PlayerPrefs.SetInt(PREF_KEY_FIRST_LOAD_SCREENSHOT_IMAGE, 1);
            PlayerPrefs.Save();
        }

        public static bool IsSuperiorBundleCoinEnabel()
        {
            // A lastTime of 0 or less disables the reward whatever IsLater says. Otherwise the
            // bundle must be unlocked and now must be later than lastTime by IsLater's rule.
            int lastTime = CPlayerPrefs.GetLastRewardCoinGotTime();
            return PlatformUtils.IsSuperiorBundleUnlocked() && lastTime > 0 &&
                   Utils.TimeUtil.IsLater(Utils.TimeUtil.GetCurentUnixTimeStamp(), lastTime);
        }

        public static int GetChallengeCoinReward(int levelInChapter)
        {
            // Maps the level's position in a chapter to coins: 1→0, 2→6, 3→12, 4→20, 5→30. Any
            // other value matches no case and returns 0.
            int coin = 0;
            switch (levelInChapter)
            {
                case 1:
                    coin = 0;
                    break;
                case 2:
                    coin = 6;
                    break;
                case 3:
                    coin = 12;
                    break;
                case 4:
                    coin = 20;
                    break;
                case 5:
                    coin = 30;
                    break;
            }

            return coin;
        }

        public static bool IsFloatHintFree()
        {
            // True for non-tutorial, non-challenge levels whose display level is 20 or below. The
            // condition is the same as in IsHintFree.
            return !IsTutorialLevel(GameRecord.CurrentLevel) && !SceneNavigator.mIsChallenge && GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) <= 20;
        }

        public static bool IsHintFree()
        {
            return !IsTutorialLevel(GameRecord.CurrentLevel) && !SceneNavigator.mIsChallenge && GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) <= 20;
        }

        public static bool IsHintDirectlyUse()
        {
            // IsHintDirectlyUseEnable returns true, so this gives the same result as IsHintFree.
            return !IsTutorialLevel(GameRecord.CurrentLevel) && !SceneNavigator.mIsChallenge && GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) <= 20 && IsHintDirectlyUseEnable();
        }

        public static bool IsHintDirectlyUseEnable()
        {
            return true;
        }

        public static bool IsTutorialLevel(int level)
        {
            // The check uses the id from GameRecord.GetRealLevelId, not the level argument, and
            // compares it against a fixed set of seven ids.
            int realLevelId = GameRecord.GetRealLevelId(level);
            if (realLevelId == 141 || realLevelId == 142 || realLevelId == 143 || realLevelId == 41 || realLevelId == 51 || realLevelId == 537 || realLevelId == 557)
            {
                return true;
            }

            return false;
        }

        public static bool ShouldShowFloatHintOrHintDialog(int currentLevel)
        {
            // The argument is used only for the UserBehaviour retry lookups. The tutorial and
            // display-level checks read GameRecord.CurrentLevel.
            if (IsTutorialLevel(GameRecord.CurrentLevel) || SceneNavigator.mIsChallenge)
            {
                return false;
            }

            int displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
            int retryInterval = UserBehaviour.Instance.GetRandomRetryIntervalForShowHint(currentLevel);
            int count = UserBehaviour.Instance.GetRetryCountForShowHint(currentLevel);

            // Up to display level 20 it fires on retry counts 1, 3, 5 and so on. Above 20 it fires
            // at retryInterval and every second retry after that, e.g. an interval of 4 fires at
            // 4, 6 and 8.
            return (displayLevel <= 20 && count >= 1 && (count - 1) % 2 == 0) || (displayLevel > 20 && count >= retryInterval && (count - retryInterval) % 2 == 0);
        }

        public static bool ShouldShowFloatLuckySpin(int currentLevel)
        {
            if (IsTutorialLevel(GameRecord.CurrentLevel) || SceneNavigator.mIsChallenge)
            {
                return false;
            }

            int displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
            int retryInterval = UserBehaviour.Instance.GetRandomRetryIntervalForShowHint(currentLevel);
            int count = UserBehaviour.Instance.GetRetryCountForShowHint(currentLevel);

            // Needs display level above 10, fewer than 200 coins and no spin button shown yet, and
            // fires once retries come within two of the interval. For example, an interval of 5
            // qualifies from 3 retries.
            return displayLevel > 10 && GameRecord.CoinsVolume < 200 && !UserBehaviour.Instance.IsSpinButtonShow() && count >= retryInterval - 2;
        }

        public static bool ShouldShowHintHand(int level)
        {
            // The guards run in order: display level below 2, five fixed real ids, and then a raw
            // level above 30 each suppress the hand before the timing check. The 30 limit compares
            // the argument itself, not its display level.
            if (GameRecord.GetDisplayLevel(level) < 2)
            {
                return false;
            }

            int realLevelId = GameRecord.GetRealLevelId(level);
            if (realLevelId == 141 || realLevelId == 142 || realLevelId == 143 || realLevelId == 41 || realLevelId == 51)
            {
                return false;
            }

            if (level > 30)
            {
                return false;
            }

            // If the hand has never been shown, it is shown now.
            if (!PlayerPrefs.HasKey(PREF_KEY_SHOW_HINT_GUIDE_TIME))
            {
                return true;
            }

            int lastShowTime = PlayerPrefs.GetInt(PREF_KEY_SHOW_HINT_GUIDE_TIME);
            var time = Utils.TimeUtil.UnixTimeStampToDateTime(lastShowTime);
            // Five-minute gap after SetHintHandShown. For example, a stamp 4 minutes old returns
            // false and one 5 minutes old returns true.
            if ((DateTime.Now - time).TotalMinutes >= 5)
            {
                return true;
            }

            return false;
        }

        public static void SetHintHandShown()
        {
            // ShouldShowHintHand compares against this stamp for its five-minute gap.
            int time = Utils.TimeUtil.GetCurentUnixTimeStamp();
            PlayerPrefs.SetInt(PREF_KEY_SHOW_HINT_GUIDE_TIME, time);
            PlayerPrefs.Save();
        }

        public static bool ShouldShowCommunity()
        {
            // Uses GameRecord.IsTutorialLevel, whereas ShouldShowLevelHintBtn uses this class's
            // IsTutorialLevel list.
            return !SceneNavigator.mIsChallenge && !GameRecord.IsTutorialLevel(GameRecord.CurrentLevel) && GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) > 6;
        }

        public static bool ShouldShowLevelHintBtn()
        {
            return !SceneNavigator.mIsChallenge && !IsTutorialLevel(GameRecord.CurrentLevel) &&
                   GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) > 1;
        }

        public static bool ShouldShowFreeCoinBtn()
        {
            return !SceneNavigator.mIsChallenge &&
                   !GameRecord.IsTutorialLevel(GameRecord.CurrentLevel) &&
                   GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) >= 5;
        }

        public static bool ShouldShowFreeCoinBtnGuide()
        {
            return false;
        }

        public static bool ShouldShowShopGuide()
        {
            return false;
        }

        public static bool ShouldShowEraserGuide()
        {
            // Only in challenge mode, and only until CPlayerPrefs reports that the eraser guide
            // was shown.
            return SceneNavigator.mIsChallenge && !CPlayerPrefs.EverShowEraserGuide();
        }

        public static bool IsStickManLevel()
        {
            var lv = GameRecord.GetLevelInfo(GameRecord.CurrentLevel);
            // True when the level has info with a non-empty NextLevelTip. Missing info gives
            // false.
            if (lv == null || string.IsNullOrEmpty(lv.NextLevelTip))
            {
                return false;
            }
            return true;
        }

        public static bool IsShowSpinButton()
        {
            // Needs fewer than 500 coins and display level above 10. ShouldShowFloatLuckySpin uses
            // a 200-coin limit instead.
            return !UserBehaviour.Instance.IsSpinButtonShow() && GameRecord.CoinsVolume < 500 && GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) > 10;
        }

        /// <summary>
        /// 记录重试次数，以便决定是否显示插屏广告
        /// 注意首先要保证非闯关才计数
        /// </summary>
        public static void RecordRetryTimes()
        {
            // Challenge retries are counted separately, by RecordChallengeRetryTimes into
            // ChallengeRetryCount.
            if (!SceneNavigator.mIsChallenge)
            {
                // Counts only from chapter id 2. This matches IsShowInterstialAd, which returns
                // false for chapter index 0, that is id 1.
                if (GameRecord.CurrentChapter.id - 1 >= 1)
                {
                    GameRecord.retryCount++;
                }

                if (!GameRecord.IsTutorialLevel(GameRecord.CurrentLevel))
                {
                    // retryLevel is set even in the first chapter. A tutorial level leaves the
                    // previous value in place.
                    GameRecord.retryLevel = GameRecord.CurrentLevel;
                }
            }
        }

        public static void RecordChallengeRetryTimes()
        {
            if (SceneNavigator.mIsChallenge)
            {
                GameRecord.ChallengeRetryCount++;
            }
        }

               /// <summary>
        /// 如果能够插屏广告时，判断是否允许在此时加载广告（不是此时展示，为了防止点击重试而不弹出插屏卡住的情况，当开始加载插屏广告）
        /// </summary>
        /// <returns><c>true</c>, if load interstial ad was ised, <c>false</c> otherwise.</returns>
        public static bool IsLoadInterstialAd()
        {
            if (SceneNavigator.mIsChallenge)
            {
                return false;
            }

            // Display level 5 or below never preloads. IsShouldLoadInterstialAd combines this with
            // the loaded-state check.
            return GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) > 5;
        }

        /// <summary>
        /// 判断是否要显示插屏(屏蔽首次使用)
        /// </summary>
        /// <returns><c>true</c>, if interstitial ad was ised, <c>false</c> otherwise.</returns>
        public static bool IsShowInterstialAd()
        {
            if (SceneNavigator.mIsChallenge)
            {
                return false;
            }

            int nowTime = Utils.TimeUtil.GetCurentUnixTimeStamp();
            // A video ad watched within 60 of the current TimeUtil timestamp blocks the
            // interstitial. With no stored time the default of 0 leaves a large gap.
            int lastWatchVideoAdTime = CPlayerPrefs.GetInt("last_watch_video_ad_time", 0);
            if (nowTime - lastWatchVideoAdTime < 60)
            {
                return false;
            }

            // Chapter ids start at 1, so index 0 is the first chapter. CurrentChapter is not
            // null-checked here, so a current chapter must exist.
            int chapterIndex = GameRecord.CurrentChapter.id - 1;
            //第一关不显示插屏广告
            if (chapterIndex <= 0)
            {
                return false;
            }

            int testMode = ConfigController.GetInterstialTestMode(); 

            // Test mode 2 adds a gate: CPlayerPrefs must report that the interstitial interval has
            // passed.
            if (testMode == 2 && !CPlayerPrefs.IsOverInterstialInterval())
            {
                return false;
            }

            // Indexes 1, 2 and 3 use multipliers [0] to [2], and index 4 onward uses [3], so the
            // array needs four entries or indexing throws. For example, a multiplier of 1.5 with
            // level times 4 needs retryCount of at least 6.
            float[] interstialInterval = ConfigController.GetInterstialTimesMultiple();
            if (chapterIndex == 1)
            {
                return GameRecord.retryCount >= interstialInterval[0] * ConfigController.GetInterstialLevelTimes();
            }
            else if (chapterIndex == 2)
            {
                return GameRecord.retryCount >= interstialInterval[1] * ConfigController.GetInterstialLevelTimes();
            }
            else if (chapterIndex == 3)
            {
                return GameRecord.retryCount >= interstialInterval[2] * ConfigController.GetInterstialLevelTimes();
            }
            else if (chapterIndex >= 4)
            {
                // In test mode 1, the test multiplier replaces [3] once rewarded-ad views exceed
                // the configured number.
                if (testMode == 1 && CPlayerPrefs.GetRewardedAdViewCount() > ConfigController.GetRewardedViewNumForInterstialAd())
                {
                    return GameRecord.retryCount >= ConfigController.GetInterstialTestMultipleTimes() * ConfigController.GetInterstialLevelTimes(); // !!!注意将倍数在这里应用到本地数值的时候，上面控制是否每次重试加载广告的时候也要同比应用到本地数值上
                }
                else
                {
                    return GameRecord.retryCount >= interstialInterval[3] * ConfigController.GetInterstialLevelTimes(); //!!!注意将倍数在这里应用到本地数值的时候，上面控制是否每次重试加载广告的时候也要同比应用到本地数值上
                }
            }

            return false;
        }

        /// <summary>
        /// 判断是否在重试时展示插屏广告
        /// </summary>
        /// <returns><c>true</c>, if show interstial ad when fail is ised, <c>false</c> otherwise.</returns>
        public static bool IsShowInterstialAdWhenRetry()
        {
            if (GameRecord.CurrentChapter == null)
            {
                return false;
            }

            int nowTime = Utils.TimeUtil.GetCurentUnixTimeStamp();
            int lastWatchVideoAdTime = CPlayerPrefs.GetInt("last_watch_video_ad_time", 0);
            if (nowTime - lastWatchVideoAdTime < 60)
            {
                return false;
            }

            // Needs both the remote switch and the chapter index (id minus 1) to reach the
            // configured chapter.
            return ConfigController.IsRetryShowInterstialAd() && (GameRecord.CurrentChapter.id - 1) >= ConfigController.GetChapterOnRetryShowInterstialAd();
        }
        
        /// <summary>
        /// 闯关模式，失败重试后是否展示插屏广告
        /// </summary>
        /// <returns><c>true</c>, if challenge interstial ad was ised, <c>false</c> otherwise.</returns>
        public static bool IsShowChallengeInterstialAd()
        {
            // Compares the counter that RecordChallengeRetryTimes increments with the remote
            // threshold. Nothing is reset here.
            return GameRecord.ChallengeRetryCount >= ConfigController.GetChallengeInterstialLevelTimes();
        }


        /// <summary>
        /// 判断是否显示continue插屏弹窗
        /// </summary>
        /// <returns><c>true</c>, if show before retry info was ised, <c>false</c> otherwise.</returns>
        public static bool IsShowContinuePage()
        {
            if (IsContinuePageEnable())
            {
                if (GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) >= GetContinuePageStartShowLevel())
                {                    
                    // Shown once continueRetryCount, which RecordPlayNone3StarTimes increments
                    // from the same start level, reaches the interval. For example, an interval of
                    // 3 shows it on the third such play. Nothing here resets the counter.
                    return GameRecord.continueRetryCount >= GetContinuePageShowInterval();
                }
            }

            return false;
        }

        public static void RecordPlayNone3StarTimes()
        {
            if (GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) >= GetContinuePageStartShowLevel())
            {
                // Counts only from the start level, so plays below it never move toward the
                // continue page.
                GameRecord.continueRetryCount++;                
            }
        }

        public static bool IsContinuePageEnable()
        {
            // The remote flag is an int, and only the value 1 enables the page.
            return ConfigController.IsContinuePageEnable() == 1;
        }

        public static int GetContinuePageStartShowLevel()
        {
            return ConfigController.GetContinuePageBeginLevel();
        }

        public static int GetContinuePageShowInterval()
        {
            return ConfigController.GetContinuePageShowInterval(); ;
        }

        public static bool IsShouldLoadInterstialAd()
        {
            // Skips loading when UserBehaviour already has an ad loaded and the config disables
            // retry loading for argument 2. Otherwise it loads only if preloading is allowed and
            // AppInterstialAd reports no ad loaded.
            if (UserBehaviour.Instance.IsAdLoaded() && ConfigController.IsDisableLoadAdWhenRetry(2))
            {
                return false;
            }
            if (IsLoadInterstialAd() && !AppInterstialAd.isAdLoaded(2))
            {
                return true;
            }

            return false;
        }

        public static bool IsShouldLoadDoubleAd()
        {
            if (UserBehaviour.Instance.IsAdLoaded() && ConfigController.IsDisableLoadAdWhenRetry(3))
            {
                return false;
            }
            if (!AppHintRewardAd.Double.IsLoaded() && GiftManager.Instance.IsLoadDoubleAd())
            {
                return true;
            }

            return false;
        }

        public static bool IsShouldLoadHintAd()
        {
            if (UserBehaviour.Instance.IsAdLoaded() && ConfigController.IsDisableLoadAdWhenRetry(1))
            {
                return false;
            }
            // Free hints need no ad, so the top hint ad loads only for paid hints and only when it
            // is not already loaded.
            if (!IsHintFree() && !AppHintRewardAd.TopHint.IsLoaded())
            {
                return true;
            }

            return false;
        }

        public static void RecordCurLevelFailureTimes(bool isClickRetry)
        {            
            // Records only failures on an unpassed, non-tutorial, non-challenge level, so replays
            // of passed levels are not counted.
            if (!SceneNavigator.mIsChallenge && !GameRecord.IsTutorialLevel(GameRecord.CurrentLevel) && GameRecord.CurrentLevel > GameRecord.MaxPassedLevel)
            {
                PlatformUtils.RecordCurLevelFailureTimes();
                if (isClickRetry)
                {
                    // This method sets Reg.isClickRetry only to true and never clears it.
                    Reg.isClickRetry = isClickRetry;
                }
            }            
        }

        public static void ResetCurLevelRetryTimes()
        {
            PlatformUtils.ResetCurLevelRetryTimes();
        }

        public static void RecordNone3StarPassedLevel(bool isForcceRefresh, int starCount)
        {
            if (isForcceRefresh)
            {
                // A forced refresh rebuilds the list from stored stars without adding the current
                // level explicitly.
                UpdateNone3StarPassedLevel(false, starCount);
            }
            else
            {
                // Reads the stars stored before this pass. A first pass below three stars adds the
                // current level, and raising a 1- or 2-star level to 3 rebuilds the list without
                // it. Every other case sends nothing.
                var starNum = GameRecord.StarInfo.GetLevelStar(GameRecord.CurrentLevel);
                if(starNum == 0 && starCount < 3)
                {
                    UpdateNone3StarPassedLevel(true, starCount);
                }
                else if (starNum > 0 && starNum < 3 && starCount == 3)
                {
                    UpdateNone3StarPassedLevel(false, starCount);
                }
            }
        }

        private static void UpdateNone3StarPassedLevel(bool isContainCurLevel, int starCount)
        {
            JSONObject obj = new JSONObject();
            if(isContainCurLevel)
            {
                // The current level is added up front because its stored stars are still 0, so the
                // loop would skip it.
                obj[GameRecord.CurrentLevel.ToString()] = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
            }

            // Walks i from starNumPerLevel.Count down to TutorialLevelCount + 1, so tutorial
            // levels are never listed.
            for (int i = GameRecord.StarInfo.starNumPerLevel.Count; i > GameRecord.TutorialLevelCount; i--)
            {
                int levelStarNum = GameRecord.StarInfo.GetLevelStar(i);
                if (levelStarNum > 0 && levelStarNum < 3)
                {
                    // Skips the current level when it was already added, and also drops it when
                    // this pass earned 3 stars even though its stored count is still 1 or 2.
                    if(!isContainCurLevel || GameRecord.CurrentLevel != i)
                    {
                        if (!(starCount == 3 && GameRecord.CurrentLevel == i))
                        {
                            // Keys are level numbers as strings and values are display levels,
                            // e.g. key 45 maps to display 42.
                            obj[i.ToString()] = GameRecord.GetDisplayLevel(i);
                        }
                    }
                }
            }

            PlatformUtils.RecordNone3StarPassedLevel(obj.ToString());

        }

        public static void RecordPassedLevelInfos()
        {
            JSONObject obj = new JSONObject();
            // Sends the current chapter's star total and its unlock threshold as one JSON object.
            obj["unlockStarCount"] = GameRecord.CurrentChapter.unlockNextChapterStarNum;
            obj["star"] = GameRecord.CurrentChapter.Star;

            PlatformUtils.RecordPassedLevelInfos(obj.ToString());
        }

        public static bool ShouldShowShopSkinBtn()
        {
            return GameRecord.GetDisplayLevel(GameRecord.CurrentLevel) >= 10;
        }

        public static bool ShouldShowSuperBundleEntryInWinpage()
        {            
            var showCount = CPlayerPrefs.GetInt("show_superior_bundle_entry_count", 0);
            // Any stored show count of 1 or more blocks the entry. This check does not increment
            // the count itself.
            return showCount < 1 && !PlatformUtils.IsSuperiorBundleUnlocked() && CPlayerPrefs.IsSuperiorBundleGuideShow(); 
        }

        public static bool IsShowRateGuide()
        {
            var displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
            // Only on display levels 33 and 63, and only until RecordRateBtnClicked stores 1.
            return !GameRecord.IsTutorialLevel(GameRecord.CurrentLevel) && 
                   (displayLevel == 33 || displayLevel == 63) && PlayerPrefs.GetInt(PREF_KEY_RATE_BTN_CLICKED, 0) < 1;
        }

        public static void RecordRateBtnClicked()
        {
            PlayerPrefs.SetInt(PREF_KEY_RATE_BTN_CLICKED, 1);
            PlayerPrefs.Save();
        }

        public static bool IsShowFloatSuperBundle()
        {
            if(ConfigController.IsVIPFuncHide())
            {
                return false;
            }

            var displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
            // Suppressed when the rate guide or the win-page video button applies, or the bundle
            // is already unlocked. Otherwise shown on display levels 30, 40 and 50 when the guide
            // flag is set.
            return !IsShowRateGuide() && !GiftManager.Instance.IsShowWinpageVideoButton() &&
                   !PlatformUtils.IsSuperiorBundleUnlocked() && CPlayerPrefs.IsSuperiorBundleGuideShow() && (displayLevel == 30 || displayLevel == 40 || displayLevel == 50);             
        }

        public static bool IsRewardBtnFree(int displayLevel)
        {
            // Free only on display level 5, and only until CPlayerPrefs marks the free spin reward
            // as used.
            return !CPlayerPrefs.IsFreeSpinRewardUsed() && displayLevel == 5;
        }

        public static bool IsShowFloatCoin()
        {           
            // Measured on MaxPassedLevel, not the current level, together with
            // PlatformUtils.IsNextDay.
            return GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel) >= 20 && PlatformUtils.IsNextDay();
        }

        public static bool IsShowFloatAd()
        {
            var displayLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
            // Display levels from 20 upward that end in 3 or 8: 23, 28, 33, 38 and so on.
            return displayLevel >= 20 && (displayLevel % 10 == 3 || displayLevel % 10 == 8);           
        }

        public static bool IsShowSuperBundleItem()
        {
            if (ConfigController.IsVIPFuncHide())
            {
                return false;
            }

            var displayLevel = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);
            // Hidden for users who already have the superior bundle, the weekly subscription or
            // ad-free status.
            return displayLevel >= 20 && !PlatformUtils.IsSuperiorBundleUnlocked() && !PlatformUtils.IsWeeklySubscribeUnlocked() && !PlatformUtils.IsAdFreeUser();
        }

        public static bool IsShowStickmanStage()
        {
            return !PlatformUtils.IsHideStickmanStage();
        }

        public static string GetHomeSceneName()
        {
            if(IsShowStickmanStage())
            {
                return "HomeNew";
            }
            else
            {
                return "Home";
            }
        }

        public static void SetDoubleCoinsFuncEnable(bool isEnable)
        {
            CPlayerPrefs.SetBool("double_coins_func_enable", isEnable);
            CPlayerPrefs.Save();

            // Enabling also stamps the start time. Disabling leaves the old stamp, which
            // IsDoubleCoinsFuncEnable ignores while the flag is false.
            if(isEnable)
            {
                int time = Utils.TimeUtil.GetCurentUnixTimeStamp();
                RecordDoubleCoinsFuncStartTime(time);
            }
        }

        public static bool IsDoubleCoinsFuncEnable()
        {
            bool enable = CPlayerPrefs.GetBool("double_coins_func_enable", false);
            if(enable)
            {
                int starttime = CPlayerPrefs.GetInt("double_coins_func_start_time", 0);
                // Active for 30 × 60 = 1800 timestamp units from the stamp. For example, a start
                // of 1000 stays true through 2799.
                if(Utils.TimeUtil.GetCurentUnixTimeStamp() - starttime < 30 * 60)
                {
                    return true;
                }
            }

            return false;
        }

        public static void RecordDoubleCoinsFuncStartTime(int time)
        {
            CPlayerPrefs.SetInt("double_coins_func_start_time", time);
            CPlayerPrefs.Save();
        }

        public static bool IsLuckyRewardBoost()
        {
            var currLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
            var maxPassedLevel = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);
            // Only on display level 12 while the max passed level is still 12 or lower, and only
            // until the boost guide is flagged. The sibling checks below use 22 and 32.
            return currLevel == 12 && (maxPassedLevel <= 12) && !CPlayerPrefs.GetBool("is_show_boost_reward_guide", false);             
        }

        public static bool IsLuckyRewardDoubleCoins()
        {
            var currLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
            var maxPassedLevel = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);
            return currLevel == 22 && maxPassedLevel <= 22 && !CPlayerPrefs.GetBool("is_got_free_double_coins", false);
        }

        public static bool IsLuckyRewardStickman()
        {
            var currLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
            var maxPassedLevel = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);
            return currLevel == 32 && maxPassedLevel <= 32;
        }

        public static bool IsDisableRewardBoost()
        {           
            int count = CPlayerPrefs.GetInt("free_boost_times", 0);
            // Five or more free boosts disable the reward boost.
            return count >= 5;
        }

        public static bool IsShowFreeFloatPig()
        {
            int count = CPlayerPrefs.GetInt("free_float_pig_count", 0);
            // Allows three shows, since RecordShowFreeFloatPigTime adds one to the count on each
            // call.
            return count < 3;
        }

        public static void RecordShowFreeFloatPigTime()
        {
            int count = CPlayerPrefs.GetInt("free_float_pig_count", 0);
            count += 1;
            CPlayerPrefs.SetInt("free_float_pig_count", count);
            CPlayerPrefs.Save();
        }

        public static bool IsShowChapterStart()
        {
            var currLevel = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
            var maxPassedLevel = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);
            // Chapter-opening display levels 11, 21, 31 and so on, when the current level is not
            // behind the max passed level. Level 1 is excluded by the > 10 test.
            return currLevel > 10 && currLevel%10 == 1 && currLevel >= maxPassedLevel;
        }

        public static bool IsStickmanLeveTestMode()
        {
            return ConfigController.IsStickmanLevelTest() == 1;
        }
                       
        public static bool IsSubscriptionRewardCoinsEnabel()
        {
            int lastTime = GetLastVIPRewardCoinsGotTime();
            // Unlike IsSuperiorBundleCoinEnabel, there is no lastTime > 0 guard, so an unrecorded
            // time of 0 goes straight to IsLater.
            return PlatformUtils.IsWeeklySubscribeUnlocked() &&
                   Utils.TimeUtil.IsLater(Utils.TimeUtil.GetCurentUnixTimeStamp(), lastTime);
        }

        public static void RecordVIPRewardCoinssGotTime()
        {
            CPlayerPrefs.SetInt("get_vip_reward_coin_time", Utils.TimeUtil.GetCurentUnixTimeStamp());            
            CPlayerPrefs.Save();
        }

        public static int GetLastVIPRewardCoinsGotTime()
        {
            return CPlayerPrefs.GetInt("get_vip_reward_coin_time", 0);
        }

        public static void RecordVideoAdWatchTimes()
        {
            // This counter is spent in batches by ResetVideoAdWatchTimes.
            int userWatchVideoAdCount = CPlayerPrefs.GetInt("watch_video_ad_count", 0);
            userWatchVideoAdCount += 1;
            CPlayerPrefs.SetInt("watch_video_ad_count", userWatchVideoAdCount);

            // The total counter only ever grows, so it keeps every watch after resets.
            int totalWatchVideoAdCount = CPlayerPrefs.GetInt("watch_video_ad_total_count", 0);
            totalWatchVideoAdCount += 1;
            CPlayerPrefs.SetInt("watch_video_ad_total_count", totalWatchVideoAdCount);
            CPlayerPrefs.Save();
        }

        public static void ResetVideoAdWatchTimes()
        {
            int userWatchVideoAdCount = CPlayerPrefs.GetInt("watch_video_ad_count", 0);
            // Subtracts one batch of five and keeps the rest, e.g. 7 becomes 2. A count below 5 is
            // left unchanged.
            if (userWatchVideoAdCount >= 5)
            {
                userWatchVideoAdCount -= 5;
                CPlayerPrefs.SetInt("watch_video_ad_count", userWatchVideoAdCount);
                CPlayerPrefs.Save();
            }
        }

        public static int GetVideoAdWatchTimes()
        {
            return CPlayerPrefs.GetInt("watch_video_ad_count", 0);
        }

        public static int GetTotalVideoAdWatchTimes()
        {
            return CPlayerPrefs.GetInt("watch_video_ad_total_count", 0);
        }

        public static void RecordLastMainPageVIPGuideShowTime()
        {
            CPlayerPrefs.SetInt("last_mp_show_vip_guide_time", Utils.TimeUtil.GetCurentUnixTimeStamp());
            CPlayerPrefs.Save();
        }

        public static int GetLastMainPageVIPGuideShowTime()
        {
            return CPlayerPrefs.GetInt("last_mp_show_vip_guide_time", 0);
        }

        public static bool ShouldShowVIPGuideInMainPage()
        {
            // Checks run in order: no paid status, a valid install time, a new period since the
            // last show, and then at least five banked video views.
            if (PlatformUtils.IsAdFreeUser() || PlatformUtils.IsWeeklySubscribeUnlocked() || PlatformUtils.IsSuperiorBundleUnlocked())
            {
                return false;
            }

            if(!PlatformUtils.IsInstallTimeValidForVIP())
            {
                return false;
            }

            int lastTime = GetLastMainPageVIPGuideShowTime();
            if(!Utils.TimeUtil.IsLater(Utils.TimeUtil.GetCurentUnixTimeStamp(), lastTime))
            {
                return false;
            }

            if (GetVideoAdWatchTimes() >= 5)
            {
                // A true result spends five views, so each call can change stored state. The show
                // time is recorded separately, by RecordLastMainPageVIPGuideShowTime.
                ResetVideoAdWatchTimes();
                return true;
            }

            return false;
        }
}
