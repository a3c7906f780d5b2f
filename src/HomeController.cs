/*
 * Drives the home page: on start it sets which buttons are shown from first-play status, level
 * progress and unlock checks, starts looping pulse animations, and fills in the challenge entry
 * label. It may also open one reward dialog, either from a reward notification or from the daily
 * bonus coin strategy. Button handlers and the "start_game" event lead to the level, settings,
 * shop, VIP or challenge screens, and each logs a tracking entry. Start registers the page as
 * Instance and subscribes to the event, and OnDestroy undoes both and kills the looping tweens.
 * Further methods run slide-in and launch intro animations.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 首页
/// </summary>
public class HomeController : BasePageController
{
    [SerializeField] private Image helloImage;
    [SerializeField] private Image starsImage;
    [SerializeField] private Image letterAImage;
    [SerializeField] private Image ballImage;
    [SerializeField] private Image starImage;
    [SerializeField] private Text tapToStartText;
    [SerializeField] private Button challengeButton;
    [SerializeField] private Text challengeInfoText;
    [SerializeField] private Image challengeIcon;
    [SerializeField] private ParticleSystem ballParticlePrefab;
    [SerializeField] private ParticleSystem starParticlePrefab;
    [SerializeField] private Image badge;
    [SerializeField] private Image badgeNewLevel;

    [SerializeField] private FloatCoinGift floatCoinGift;

    [SerializeField] private Button shopButton;
    [SerializeField] private Button removeAdButton;
    [SerializeField] private Text cointText;

    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null whenever no home page is alive.
    /// </summary>
    public static HomeController Instance;
    /// <summary>
    /// Static, so it survives scene reloads and is true only the first time a home page starts in
    /// this process.
    /// </summary>
    private static bool launchingGame = true;

    /// <summary>
    /// Both sequences loop forever, so they keep running until killed in StopRedDotAnim,
    /// PlayTapButtonAnim or OnDestroy.
    /// </summary>
    private Sequence redDotAnim;
    private Sequence tapButtonAnim;

    void Start()
    {
        Instance = this;
        SceneNavigator.mIsChallenge = false;

        if (launchingGame)
        {
            launchingGame = false;
            PlayTapButtonAnim();
        }
        else
        {
            PlayTapButtonAnim();
        }

        if (CPlayerPrefs.IsFirstTimePlay() && UserStrategy.IsFirstLaunch())
        {
            shopButton.gameObject.SetActive(false);
            removeAdButton.gameObject.SetActive(false);
            cointText.gameObject.SetActive(false);
            challengeButton.gameObject.SetActive(false);
        }
        // The two lines below run after the first-play hiding above, so they have the final say on
        // the remove-ad and challenge buttons. For example, remove-ad shows only from display
        // level 10 when VIP features are not hidden.
        int level = GameRecord.GetDisplayLevel(GameRecord.MaxPassedLevel);
        removeAdButton.gameObject.SetActive(level >= 10 && !ConfigController.IsVIPFuncHide());
        challengeButton.gameObject.SetActive(UserStrategy.IsChallengeUnlocked());
        // Set before SetPageName on the coin text, so the coin setter sees the right-side
        // placement.
        CoinSetter.isPositionRight = true;
        SetRedDots();
        SetChallengeInfo();
        OnHandelNotification();
        // Removed again in OnDestroy with the same method, so a destroyed page never gets
        // "start_game".
        Reg.EventDispatcher.AddEventListener<AppEvent>("start_game", OnStartGame);
        CoinSetter cointSetter = cointText.GetComponent<CoinSetter>();
        if (cointSetter)
        {
            cointSetter.SetPageName("home");
        }
        if (UserStrategy.IsShowFloatCoin() && floatCoinGift)
        {
            floatCoinGift.StartAnim();
        }
    }

    private void OnHandelNotification()
    {
        // The static Reg flag makes a reward notification open its dialog only once, even if the
        // page is rebuilt. The bonus coin dialog in the else branch is tried only when no
        // unhandled notification is present.
        if (!Reg.isFromRewardNotify && PlatformUtils.IsFromRewardNotify())
        {
            // Each tag opens one dialog: "coin" gives 200 coins, "ball" gives a random ball type,
            // and "spin" and "chest" share the spin dialog. An unknown tag opens nothing but still
            // sets the handled flag.
            string tag = PlatformUtils.GetRewardNotifyTag();
            if (tag.Equals("coin"))
            {
                DialogUtil.ShowDialogWithContext<GiftRemindDialogContext>("GiftRemindDialog", new GiftRemindDialogContext(GiftType.Coin_200, 200, false, true));
            }
            else if (tag.Equals("ball"))
            {
                DialogUtil.ShowDialogWithContext<GiftRemindDialogContext>("GiftRemindDialog", new GiftRemindDialogContext(GiftType.Ball, BallManager.Instance.GetRandomBallType(), true));
            }
            else if (tag.Equals("scratcherCard"))
            {
                DialogUtil.ShowDialogWithContext<ScratcherDialogContext>("ScratcherCardDialog", new ScratcherDialogContext(false, false, null));
            }
            else if (tag.Equals("spin") || tag.Equals("chest"))
            {
                DialogUtil.ShowDialogWithContext<SpinRewardDialogContext>("SpinRewardDialog", new SpinRewardDialogContext(true));
            }
            
            Reg.isFromRewardNotify = true;
        } else if (UserStrategy.IsSuperiorBundleCoinEnabel())
        {
            DialogUtil.ShowDialogWithContext<DailyRewardCoinsDialogContext>("DailyRewardCoinsDialog", new DailyRewardCoinsDialogContext(500));
            // Records the claim time right after showing the 500 coin dialog, which the strategy
            // check may use on later visits.
            CPlayerPrefs.RecordRewardCoinGotTime();
        }
    }

    private void SetRedDots()
    {
        bool isShow = CPlayerPrefs.IsChallengeNewChange();

        if (isShow)
        {
            badge.gameObject.SetActive(true);
            // The badge appears and pulses only while the challenge list has unseen changes. The
            // new-level badge is always hidden here.
            PlayRedDotAnim(badge);
        }
        else
        {
            badge.gameObject.SetActive(false);
        }
        badgeNewLevel.gameObject.SetActive(false);
    }

    private void PlayRedDotAnim(Image redDot)
    {
        // Kills any earlier pulse first so two looping sequences never scale the same badge. The
        // scale is reset to 1 so each loop starts from rest.
        StopRedDotAnim();
        redDot.gameObject.transform.localScale = Vector3.one;
        redDotAnim = DOTween.Sequence();
        // One loop lasts 1.8 seconds: 0.8 s pause, two 0.2 s grow-and-shrink pairs to 1.1x, each
        // followed by 0.1 s. SetLoops(-1) repeats it without end.
        redDotAnim.AppendInterval(0.8f);
        redDotAnim.Append(redDot.gameObject.transform.DOScale(1.1f, 0.2f));
        redDotAnim.Append(redDot.gameObject.transform.DOScale(1f, 0.2f));
        redDotAnim.AppendInterval(0.1f);
        redDotAnim.Append(redDot.gameObject.transform.DOScale(1.1f, 0.2f));
        redDotAnim.Append(redDot.gameObject.transform.DOScale(1f, 0.2f));
        redDotAnim.AppendInterval(0.1f);
        redDotAnim.SetLoops(-1);
    }

    private void StopRedDotAnim()
    {
        if (redDotAnim != null)
        {
            redDotAnim.Kill();
        }
    }

    private void SetChallengeInfo()
    {
        // A stored id of 0 counts as "never set" and falls back to challenge 5. So a fresh install
        // shows challenge 5 with its icon and chapter unless it is already finished.
        int lastMaxChallengeId = PlayerPrefs.GetInt("last_challenge_id", 0);
        if (lastMaxChallengeId == 0)
        {
            lastMaxChallengeId = 5;
        }
        if (lastMaxChallengeId > 0 && !ChallengeInfos.Instance.IsEverChallengeFinished(lastMaxChallengeId)) //挑战没通关过设置名字和图标
        {
            ChallengeConfig config = ChallengeInfos.Instance.GetChallengeConfig(lastMaxChallengeId);
            if (config != null)
            {
                //挑战图标替换
                Sprite iconSprite = ChallengeInfos.GetChallengeSprite(config.nameKey);
                if (iconSprite != null)
                {
                    challengeIcon.sprite = iconSprite;
                }
                challengeIcon.gameObject.SetActive(true);
                // The label is the localized "challenge" word plus the chapter currently being
                // played in that challenge.
                challengeInfoText.text = LocalizedText.Text("challenge") + " " + ChallengeInfos.Instance.GetPlayingChapter(config.id);
            }
            else
            {
                challengeIcon.gameObject.SetActive(false);
                // With the icon hidden, the label is moved to x = 0 and keeps its y, so the text
                // sits centred where the icon and text shared the space.
                RectTransform rt = challengeInfoText.GetComponent<RectTransform>();
                rt.anchoredPosition = new Vector2(0, rt.anchoredPosition.y);
                challengeInfoText.text = LocalizedText.Text("entry_challenges");
            }
        }
        else
        {
            challengeIcon.gameObject.SetActive(false);
            RectTransform rt = challengeInfoText.GetComponent<RectTransform>();
            rt.anchoredPosition = new Vector2(0, rt.anchoredPosition.y);
            challengeInfoText.text = LocalizedText.Text("entry_challenges");
        }
    }

	private void SlideIn()
	{
		// The page panel jumps one screen width to the left and tweens back, while the transition
		// image slides one width to the right over the same duration. The transition canvas is
		// destroyed when its slide completes. Without that canvas or its RawImage nothing moves.
		int width = Screen.width;
        GameObject panelObj = GameObject.Find("Canvas/Panel");
        GameObject transitionObject = GameObject.Find("TransitionCanvas(Clone)");
        if (transitionObject == null)
        {
            return;
        }
        RawImage bgRawImage = transitionObject.transform.Find("RawImage").GetComponent<RawImage>();
        if (bgRawImage == null)
        {
            return;
        }

        if (panelObj != null)
        {
            Vector2 position = panelObj.transform.position;
            position.x += -width;
            panelObj.transform.position = position;
            panelObj.transform.DOMoveX(position.x + width, TransitionHelper.PageTransitionDuration);
        }
        bgRawImage.transform.DOMoveX(bgRawImage.transform.position.x + width, TransitionHelper.PageTransitionDuration).OnComplete(delegate ()
        {
            Destroy(transitionObject);
        });
	}

    public void OnStartClick()
    {
        // Clears the first-play flag the first time the player starts, and turns on behaviour
        // recording from then on.
        if (CPlayerPrefs.IsFirstTimePlay())
        {
            CPlayerPrefs.SetFirstTimePlay(false);
            Reg.isRecordUserBehavior = true;
        }
        SceneNavigator.mIsChallenge = false;
        // Resets the per-session user behaviour flags before navigating, so the level begins with
        // hint, ad, skip and spin records cleared.
        UserBehaviour.Instance.RecordFloatHintShow(false);
        UserBehaviour.Instance.SetFreeHintEnable(false);
        UserBehaviour.Instance.RecordAdLoaded(false);
        UserBehaviour.Instance.SetSkipLevelEnable(false);
        UserBehaviour.Instance.RecordSpinButtonShow(false);

        SceneNavigator.GotoLevel(GameRecord.CurrentLevel);

        UserBehaviorUtil.TrackUserBehavior("home", "tap_start", false);
    }

    /// <summary>
    /// Lets the "start_game" event start play exactly as a tap on the start button does.
    /// </summary>
    private void OnStartGame(AppEvent evt)
    {
        OnStartClick();
    }

    public void OnSettingsClicked()
    {
        SceneNavigator.GotoSettings(true);
        UserBehaviorUtil.TrackUserBehavior("home", "setting", false);
    }

    public void OnBottleShopClicked()
    {
        DialogUtil.ShowDialog("InkBottlesShopDialog");
        UserBehaviorUtil.TrackUserBehavior("home", "shop", false);
    }

    public void OnRemoveAdsClicked()
    {
        DialogUtil.ShowDialogWithContext<VIPDialogContext>("VipDialog", new VIPDialogContext("home_entry", null));
        PlatformUtils.ReportRealTimeEvent("vip", "home", "click");
        UserBehaviorUtil.TrackUserBehavior("home", "vip", false);
    }

    public void OnInkButtonClicked()
    {
        ShopDialog.ShowDialog();
    }

    public void OnChallengeClicked()
    {
        string currLevelName = GameRecord.GetLevelName(GameRecord.CurrentLevel);

        // The challenge flag is set before navigation, and Start and OnStartClick set it back to
        // false, so it tells the later scene which mode opened it.
        SceneNavigator.mIsChallenge = true;
        SceneNavigator.GotoChanllengeList(true);
        PlatformUtils.ReportEvent("ch_entry", "home_page", currLevelName);
        UserBehaviorUtil.TrackUserBehavior("home", "challenge_entry", false);
    }
    
    private void PlayLaunchAnimation()
    {
        // Hello starts 750 units to the left and stars 750 to the right. Both glide back together
        // in 0.3 s, and only then is the letter shown and both bodies woken with gravity scale 100
        // so they drop.
        float distance = 750;
        Vector3 helloLocation = helloImage.transform.position;
        Vector3 starsLocation = starsImage.transform.position;
        helloLocation.x -= distance;
        starsLocation.x += distance;
        helloImage.transform.position = helloLocation;
        starsImage.transform.position = starsLocation;
        Sequence lhSeg = DOTween.Sequence();
        lhSeg.Append(helloImage.transform.DOMoveX(helloLocation.x + distance, 0.3f));
        lhSeg.Join(starsImage.transform.DOMoveX(starsLocation.x - distance, 0.3f));
        lhSeg.OnComplete(delegate
        {
            letterAImage.gameObject.SetActive(true);
            Rigidbody2D ballRigidbody2D = ballImage.GetComponent<Rigidbody2D>();
            ballRigidbody2D.WakeUp();
            ballRigidbody2D.gravityScale = 100;
            Rigidbody2D starRigidbody2D = starImage.GetComponent<Rigidbody2D>();
            starRigidbody2D.WakeUp();
            starRigidbody2D.gravityScale = 100;
        });
    }

    public void OnLaunchAnimationFinished()
    {
        PlayTapButtonAnim();
        ballImage.gameObject.SetActive(false);
        starImage.gameObject.SetActive(false);
        // The UI positions are converted with ScreenToWorldPoint and z is set to 0, so the
        // particle bursts spawn in the world plane where the hidden ball and star were. Each burst
        // is destroyed after 1 second.
        Vector3 ballParticleLocation = Camera.main.ScreenToWorldPoint(ballImage.transform.position);
        ballParticleLocation.z = 0;
        Vector3 starParticleLocation = Camera.main.ScreenToWorldPoint(starImage.transform.position);
        starParticleLocation.z = 0;
        ParticleSystem ballParticle = Instantiate(ballParticlePrefab, ballParticleLocation, Quaternion.identity);
        Destroy(ballParticle.gameObject, 1);
        ParticleSystem starParticle = Instantiate(starParticlePrefab, starParticleLocation, Quaternion.identity);
        Destroy(starParticle.gameObject, 1);
        SoundHelper.Hit();
    }

    private void PlayTapButtonAnim()
    {
        // Kills the earlier loop before starting a new one, because Start can call this method
        // more than once.
        tapButtonAnim.Kill();
        Sequence lhSeg = DOTween.Sequence();
        tapButtonAnim = lhSeg;
        // One cycle lasts 2.9 seconds: fade out over 1.2 s, wait 0.2 s, fade in over 1.2 s, wait
        // 0.3 s. It repeats forever.
        lhSeg.Append(tapToStartText.DOFade(0.0f, 1.2f));
        lhSeg.AppendInterval(0.2f);
        lhSeg.Append(tapToStartText.DOFade(1f, 1.2f));
        lhSeg.AppendInterval(0.3f);
        lhSeg.SetLoops(-1);
    }

    // 退出场景
    void OnDestroy()
    {
        // Both loops are infinite, so they must be killed here so they do not keep tweening
        // objects of a destroyed page.
        Instance = null;
        StopRedDotAnim();
        tapButtonAnim.Kill();
        Reg.EventDispatcher.RemoveEventListener<AppEvent>("start_game", OnStartGame);
    }
}
