/*
 * Offers the player a way to continue a failed challenge, either by watching a reward video or by
 * paying coins, while a countdown ring drains over eight seconds. Start subscribes to the ad and
 * shop events, and OnDestroy removes the same listeners. Show fills in the remaining continue
 * count, picks the ad slot by chapter and plays the entrance tweens. Update runs the countdown
 * unless isCancled is set. A successful continue records it, closes the dialog and dispatches
 * "restart_game". A timeout or cancel instead opens the clear dialog with the same context.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class ChallengeClearDialogContext : DialogContext {
	public ChallengeClearDialogContext(int challengeId) : base(null) {		
		this.ChallengeId = challengeId;
	}
	
	public int ChallengeId { get; private set; }
}

public class ChallengeContinueDialog : Dialog<ChallengeClearDialogContext> {
	/// <summary>
	/// Coins charged per continue, checked against GameRecord.CoinsVolume before spending.
	/// </summary>
	private const int COST_COINS = 200;

	[SerializeField]
	new private RectTransform panelArea;
	[SerializeField]
	protected RectTransform normalContainer;
	[SerializeField]
	protected RectTransform buttonAreaContainer;

	[SerializeField]
	public Text leftChanceText;
	
	[SerializeField]
	public Button watchVideoBtn;
	[SerializeField]
	public Image videoImage;
	[SerializeField]
	public Image watchVideoLoading;

	[SerializeField]
	public Button useCoinBtn;
	
	[SerializeField]
	public Image countDownImage;

	private Sequence tweener;

	private const float MaxCountDownTime = 8;
	private float countDownTime = MaxCountDownTime;

	/// <summary>
	/// Pauses the countdown. Close, opening the shop and clicking the video button set it. Show,
	/// closing the shop and an unrewarded video close clear it.
	/// </summary>
	private bool isCancled = false;
	private bool isClickVideoBtn = false;

	private bool shownWatchADLoading = false;
	private bool isRewarded = false;
	private string Tag = "continue";
	private Sequence videoBtnAnim;

	void Start() {
		// video
		Reg.EventDispatcher.AddEventListener<AppEvent<string>>("challengeContinueVideoRewarded", OnVideoReward);
		Reg.EventDispatcher.AddEventListener<AppEvent>("challengeContinueVideoLoaded", OnVideoLoaded);
		Reg.EventDispatcher.AddEventListener<AppEvent>("challengeContinueVideoClosed", OnVideoClosed);
		
		// video 2
		Reg.EventDispatcher.AddEventListener<AppEvent<string>>("challengeContinue2VideoRewarded", OnVideoReward);
		Reg.EventDispatcher.AddEventListener<AppEvent>("challengeContinue2VideoLoaded", OnVideoLoaded);
		Reg.EventDispatcher.AddEventListener<AppEvent>("challengeContinue2VideoClosed", OnVideoClosed);
		
		// shop
		Reg.EventDispatcher.AddEventListener<AppEvent>("shop_dialog_closed", OnShopDialogClosed);
	}
	
	void Update() {
		if(isCancled) {
			return;
		}
		// Example: after 2 seconds the fill is 6 / 8 = 0.75. Once the time reaches zero the ring
		// empties and the cancel path runs. Its Close sets isCancled, so later frames return
		// early.
		countDownTime -= Time.deltaTime;
		float degree = countDownTime / MaxCountDownTime;
		if (degree > 0) {
			countDownImage.fillAmount = degree;
		} else {
			countDownImage.fillAmount = 0;
			OnCancelButtonClicked();
		}
	}
	
	public override void Show() {
		base.Show();
		
		leftChanceText.text = "" + ChallengeInfos.Instance.GetLeftContinueCount();
		
		// Chapter 2 and later use the ChallengeContinue2 ad slot. Events from both slots reach the
		// same handlers.
		bool isloaded = ChallengeInfos.Instance.GetCurrentChapterId() >= 2 ? AppHintRewardAd.ChallengeContinue2.IsLoadedWhenShow() : AppHintRewardAd.ChallengeContinue.IsLoadedWhenShow();
		
		UpdateVideoStat(isloaded);
		
		PlayShowAnimation();
		
		isCancled = false;
	}
	
	private void PlayShowAnimation() {
		Image bgImage = panelArea.GetComponent<Image>();
		// The background starts fully transparent, then fades to 0.8 alpha over 0.3 seconds.
		UnityUtil.SetAlpha(bgImage, 0);
		bgImage.DOFade(0.8f, 0.3f);
		
		Vector2 normalContainerPostion = normalContainer.anchoredPosition;
		Vector2 buttonAreaContainerPostion = buttonAreaContainer.anchoredPosition;
		// A zero duration jumps both containers 800 units off screen, in opposite directions. They
		// then tween back to the positions saved above.
		normalContainer.DOAnchorPosY(normalContainerPostion.y + 800f, 0);
		buttonAreaContainer.DOAnchorPosY(buttonAreaContainerPostion.y - 800f, 0);
		
		countDownImage.transform.localScale = Vector3.zero;
		watchVideoBtn.transform.localScale = Vector3.zero;
		useCoinBtn.transform.localScale = Vector3.zero;
		
		normalContainer.DOAnchorPosY(normalContainerPostion.y, 0.4f).SetEase(Ease.OutBack);
		buttonAreaContainer.DOAnchorPosY(buttonAreaContainerPostion.y, 0.4f);
		
		countDownImage.transform.DOScale(1, 0.35f).SetEase(Ease.OutBack).SetDelay(0.25f);
		// The looping pulse starts only after the scale-in finishes.
		watchVideoBtn.transform.DOScale(Vector3.one, 0.3f).OnComplete(() => {
			PlayVideoButtonAnim(watchVideoBtn);
		});
		// The coin button appears one second after the video button.
		useCoinBtn.transform.DOScale(Vector3.one, 0.3f).SetDelay(1f);
	}

	void OnDestroy() {
		// video
		Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("challengeContinueVideoRewarded", OnVideoReward);
		Reg.EventDispatcher.RemoveEventListener<AppEvent>("challengeContinueVideoLoaded", OnVideoLoaded);
		Reg.EventDispatcher.RemoveEventListener<AppEvent>("challengeContinueVideoClosed", OnVideoClosed);
		
		// video 2
		Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("challengeContinue2VideoRewarded", OnVideoReward);
		Reg.EventDispatcher.RemoveEventListener<AppEvent>("challengeContinue2VideoLoaded", OnVideoLoaded);
		Reg.EventDispatcher.RemoveEventListener<AppEvent>("challengeContinue2VideoClosed", OnVideoClosed);
		
		// shop
		Reg.EventDispatcher.RemoveEventListener<AppEvent>("shop_dialog_closed", OnShopDialogClosed);

		// Kills the looping pulse sequence so it does not keep running after the dialog is
		// destroyed.
		StopVideoButtonAnim(watchVideoBtn);
	}

	public override bool Closable() {
		return false;
	}

	public void OnUseCoinButtonClicked() {
		if(GameRecord.CoinsVolume >= COST_COINS) {
			ChallengeInfos.Instance.RecordContinueCount();
			
			GameRecord.CostCoins(COST_COINS);
			StopVideoButtonAnim(watchVideoBtn);
			// Caps the retry counter at two below the configured interstitial interval. Example:
			// with an interval of 5, a count of 4 or more becomes 3. The reward handler does the
			// same.
			if (GameRecord.ChallengeRetryCount >= ConfigController.GetChallengeInterstialLevelTimes() - 1) {
				GameRecord.ChallengeRetryCount = ConfigController.GetChallengeInterstialLevelTimes() - 2;
			}
			Close();
			Reg.EventDispatcher.DispatchEvent("restart_game");
			PlatformUtils.ReportEvent(Tag,"use_coin",GameRecord.GetLevelName(ChallengeInfos.Instance.currentLevelOrder));
		} else {
			// When coins are short, the countdown pauses and the shop opens. OnShopDialogClosed
			// resumes the countdown.
			isCancled = true;
			DialogUtil.ShowDialog("ShopDialog");
		}
	}

	public void OnShopDialogClosed(AppEvent eve) {
		isCancled = false;
		
		// Gives the player a full eight seconds again whenever any time has already elapsed.
		if (countDownTime < MaxCountDownTime) {
			countDownTime = MaxCountDownTime;
		}
	}

	public void OnCancelButtonClicked() {
		// The context is captured before Close, so the clear dialog receives the same ChallengeId.
		ChallengeClearDialogContext context = dialogContext;
		Close();
		
		DialogUtil.ShowDialogWithContext<ChallengeClearDialogContext>("ChallengeClearDialog", context);
	}
	
	public void OnVideonButtonClick() {
		// Nothing in this class resets the flag, so each dialog instance allows only one video
		// attempt. The flag also stops OnVideoLoaded from re-enabling the button.
		if(isClickVideoBtn) {
			return;
		}
		
		isClickVideoBtn = true;
		SoundHelper.Button();
		VideoController.Instance.TryLookVideo(ChallengeInfos.Instance.GetCurrentChapterId() >= 2 ? AppHintRewardAd.ChallengeContinue2 : AppHintRewardAd.ChallengeContinue);
		
		isCancled = true;
		PlatformUtils.ReportRealTimeEvent(Tag,"click_video_btn",string.Empty);
		
		PlatformUtils.ReportEvent(Tag,"ad_click","1");
	}
	
	public override void Close () {
		tweener.Kill();
		tweener = null;
		
		isCancled = true;
		base.Close ();
	}

	private void OnVideoClosed(AppEvent evt) {
		// OnVideoReward sets isRewarded. If the video closes without a reward, the countdown
		// resumes and the video button stays disabled.
		if(isRewarded) {
			isRewarded = false;
			ChallengeInfos.Instance.RecordContinueCount();
			watchVideoBtn.gameObject.SetActive(false);
			Close();
			Reg.EventDispatcher.DispatchEvent("restart_game");
		} else {
			isCancled = false;
			watchVideoBtn.interactable = false;
		}
		PlatformUtils.ReportEvent(Tag,"use_video",GameRecord.GetLevelName(ChallengeInfos.Instance.currentLevelOrder));
		
		StopVideoButtonAnim(watchVideoBtn);
	}
	
	private void OnVideoReward(AppEvent<string> evt) {
		isRewarded = true;
		if (GameRecord.ChallengeRetryCount >= ConfigController.GetChallengeInterstialLevelTimes() - 1) {
			GameRecord.ChallengeRetryCount = ConfigController.GetChallengeInterstialLevelTimes() - 2;
		}
	}
	
	private void OnVideoLoaded(AppEvent evt) {
		// Refreshes the button when an ad finishes loading after the dialog was shown, unless the
		// player already clicked it or was rewarded.
		if(!isClickVideoBtn && !isRewarded) {
			UpdateVideoStat(true);
		}
	}
	
	private void UpdateVideoStat(bool isLoaded) {
		// When no ad is loaded, the loading indicator shows and the button is disabled. When an ad
		// is loaded, the video icon shows and an "ad_fill" event is reported.
		shownWatchADLoading = !isLoaded;
		
		watchVideoBtn.gameObject.SetActive(true);
		watchVideoBtn.interactable = !shownWatchADLoading;
		watchVideoLoading.gameObject.SetActive(shownWatchADLoading);
		videoImage.gameObject.SetActive(!shownWatchADLoading);
		if(isLoaded) {
			PlatformUtils.ReportEvent(Tag,"ad_fill","1");
		}
	}

	private void PlayVideoButtonAnim(Button buttonObject) {
		// Kills any earlier sequence so only one pulse loop runs on the button.
		StopVideoButtonAnim(buttonObject);
		
		buttonObject.gameObject.transform.localScale = Vector3.one;
		
		// Each cycle waits 1.8 seconds, then pulses twice to 1.1 scale and back, 0.4 seconds per
		// pulse, with 0.1-second rests. That makes 2.8 seconds per cycle, repeated forever because
		// of SetLoops(-1).
		videoBtnAnim = DOTween.Sequence();
		videoBtnAnim.AppendInterval(1.8f);
		videoBtnAnim.Append(buttonObject.gameObject.transform.DOScale(1.1f, 0.2f));
		videoBtnAnim.Append(buttonObject.gameObject.transform.DOScale(1f, 0.2f));
		
		videoBtnAnim.AppendInterval(0.1f);
		videoBtnAnim.Append(buttonObject.gameObject.transform.DOScale(1.1f, 0.2f));
		videoBtnAnim.Append(buttonObject.gameObject.transform.DOScale(1f, 0.2f));
		
		videoBtnAnim.AppendInterval(0.1f);
		videoBtnAnim.SetLoops(-1);
	}
	
	private void StopVideoButtonAnim(Button buttonObject) {
		if(videoBtnAnim != null) {
			videoBtnAnim.Kill();
		}
	}
}
