/*
 * Shows a notice for the gift described by GiftRemindDialogContext and grants or applies that gift
 * when the player responds. Show fills the image and texts by gift type. For gifts from the
 * floating lucky spin, it also offers a video button that multiplies coin gifts and subscribes to
 * the lucky-spin video events. The close and positive buttons pay coins or dispatch events
 * depending on the type and where the gift came from. Close sends go_next_level when the context
 * asks for it. Video coins are paid in OnVideoClosed, and only after OnVideoReward has set
 * isRewarded.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries the gift type and its flags into the dialog. Each constructor sets only some properties,
/// and the rest keep their type's default value.
/// </summary>
public class GiftRemindDialogContext : DialogContext
{
	public GiftRemindDialogContext(GiftType type, int typeValue, bool isFromFloatLuckySpin, string from = null) : base(from)
	{
		TypeValue = typeValue;
		Type = type;
		IsFromFloatLuckySpin = isFromFloatLuckySpin;
	}

	/// <summary>
	/// Sets the next-level and notify flags rather than the lucky-spin flag. The overloads are told
	/// apart only by parameter types and order, as in (type, int, bool, bool) versus (type, int,
	/// bool).
	/// </summary>
	public GiftRemindDialogContext(GiftType type, int typeValue, bool goNextLevel, bool isFromNotify,  string from = null) : base(from)
	{
		TypeValue = typeValue;
		Type = type;
		IsGoNextLevel = goNextLevel;
		IsFromNotify = isFromNotify;
	}

	/// <summary>
	/// Sets the same values as the overload above except the notify flag. Putting bool before int
	/// keeps this signature distinct from the (type, int, bool) overload.
	/// </summary>
	public GiftRemindDialogContext(GiftType type, bool goNextLevel, int typeValue, string from = null) : base(from)
	{
		TypeValue = typeValue;
		Type = type;
		IsGoNextLevel = goNextLevel;
	}

	public GiftRemindDialogContext(GiftType type, bool goNextLevel, string from = null) : base(from)
	{
		Type = type;
		IsGoNextLevel = goNextLevel;
	}

	public GiftRemindDialogContext(GiftType type, string from = null) : base(from)
	{
		Type = type;
		IsGoNextLevel = false;
	}

	/// <summary>
	/// Names a specific ball, so the dialog can show that ball and offer to select it instead of
	/// the current one.
	/// </summary>
	public GiftRemindDialogContext(GiftType type, BallType ballType, bool isFromNotify, string from = null) : base(from)
	{
		Type = type;
		IsGoNextLevel = false;
		BallType = ballType;
		IsFromNotify = isFromNotify;
	}

	public GiftType Type { get; protected set; }

	public bool IsGoNextLevel { get; protected set; }

	public bool IsFromFloatLuckySpin { get; protected set; }

	public bool IsFromNotify { get; protected set; }

	/// <summary>
	/// Amount shown and paid for coin gifts, and the base that the video multiplier scales.
	/// </summary>
	public int TypeValue { get; protected set; }

	public BallType BallType { get; protected set; }
}

public class GiftRemindDialog : Dialog<GiftRemindDialogContext>
{
	[SerializeField] private Image image;
	[SerializeField] private Text remindText;
	[SerializeField] private Text messageText;
	[SerializeField] private Text btnText;
	[SerializeField] private Transform dialogContainer;
	[SerializeField] public Button watchVideoBtn;
	[SerializeField] public Text watchVideoText;
	[SerializeField] public Button claimBtn;
	[SerializeField] public GameObject ballEffectContainer;
	private Sequence tweener;
	private RewardImageAnim rewardImageAnim;

	/// <summary>
	/// Multiplier for the video reward. It stays 1 for any type that UpdateVideoButton does not
	/// map.
	/// </summary>
	private int multiple = 1;

	private bool isRewarded;

	public override void Show()
	{
		base.Show();
		dialogContainer.localScale = Vector3.forward;
		tweener = DOTween.Sequence();
		tweener.Append(dialogContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
		tweener.SetUpdate(true);

		// Read once on opening, so the initial video button state reflects whether the lucky-spin
		// ad was ready at that moment.
		bool loadedSuccessFul = AppHintRewardAd.FloatLuckySpin.IsLoadedWhenShow();

			if (dialogContext.Type == GiftType.Ball || dialogContext.Type == GiftType.EffectBall || dialogContext.Type == GiftType.Ball_RandomCoin)
			{
				// A context from a notification that names a ball shows that ball. Otherwise the
				// currently selected ball is shown.
				BallType ballType = (dialogContext.BallType != BallType.None && dialogContext.IsFromNotify)
					? dialogContext.BallType
					: BallManager.Instance.CurrentBallType;
				image.sprite = BallManager.Instance.GetBallSprite(ballType);
				remindText.text = "You've got this ball";
				messageText.text = "Limit: 24 hours";
				if (dialogContext.IsFromNotify && dialogContext.BallType != BallType.None)
				{
					btnText.text = "USE NOW";
				}
				else
				{
					btnText.text = "Ok";
				}

				if (dialogContext.Type == GiftType.EffectBall)
				{
					image.gameObject.SetActive(false);
					// Effect balls hide the static image and show the animated effect after 0.5
					// seconds.
					Timer.Schedule(0.5f, () => { ShowEffectBall(ballType); }, this);
				}
				else
				{
					image.gameObject.SetActive(true);
				}
			}
			else if (dialogContext.Type == GiftType.InkColor || dialogContext.Type == GiftType.Ink_RandomCoin)
			{
				image.sprite = BottleShopItem.GetBottleSprite(InkColorManager.Instance.CurrentColorType);
				remindText.text = "You've got this color";
				messageText.text = "Limit: 24 hours";
			}
			else if (dialogContext.Type == GiftType.NoAd)
			{
				image.sprite = Resources.Load<Sprite>("Images/ic_small_no_ad");
				RectTransform rectTransform = image.gameObject.GetComponent<RectTransform>();
				// Gives the no-ad icon its own size, unlike the other gift sprites.
				rectTransform.sizeDelta = new Vector2(160, 120);
				remindText.text = "You've got AD free time";
				messageText.text = "Limit: 5 mins";
			}
			else if (dialogContext.Type == GiftType.Coin_100 ||
			         dialogContext.Type == GiftType.Coin_50 ||
			         dialogContext.Type == GiftType.Coin_250 ||
					 dialogContext.Type == GiftType.Coin_150 ||
					 dialogContext.Type == GiftType.Coin_300 ||
					 dialogContext.Type == GiftType.Coin_500 ||
					 dialogContext.Type == GiftType.Coin_200)
			{
				image.sprite = Resources.Load<Sprite>("Images/ic_coins_p4");
				remindText.text = "You've got Free coins";
				messageText.text = "+" + dialogContext.TypeValue;
				btnText.text = "Claim";
			}
			else if (dialogContext.Type == GiftType.Hint)
			{
				remindText.text = "You've got free hint";
				messageText.gameObject.SetActive(false);
				image.sprite = Resources.Load<Sprite>("Images/ic_hints");
			}

			else if (dialogContext.Type == GiftType.DoubleCoins)
			{
				remindText.text = "You'll get double coins after each level in the next 30 minutes";
				messageText.text = "200%";
				image.sprite = Resources.Load<Sprite>("Images/ic_coins_p4");
			}

		// Cached so OnDestroy can stop the image animation.
		rewardImageAnim = image.GetComponent<RewardImageAnim>();

		if (dialogContext.IsFromFloatLuckySpin)
		{
			// Non-hint gifts from the lucky spin get the video multiplier. A hint instead turns
			// the video button into a USE NOW button that spends the hint.
			if (dialogContext.Type != GiftType.Hint)
			{
				if (loadedSuccessFul)
				{
					UpdateVideoButton(true);
					watchVideoBtn.onClick.AddListener(OnVideoClicked);
				}


				// Added even when no ad is loaded yet. OnDestroy removes them whenever the gift
				// came from the lucky spin.
				Reg.EventDispatcher.AddEventListener<AppEvent>("FLSVideoLoaded", OnVideoLoaded);
				Reg.EventDispatcher.AddEventListener<AppEvent<string>>("FLSVideoRewarded", OnVideoReward);
				Reg.EventDispatcher.AddEventListener<AppEvent>("FLSVideoClosed", OnVideoClosed);
	   }
	   else
	   {
		   watchVideoText.text = "USE NOW";
		   claimBtn.gameObject.SetActive(false);
		   watchVideoBtn.gameObject.SetActive(true);
		   watchVideoBtn.onClick.AddListener(OnVideoClicked);
	   }
		}
	}

	/// <summary>
	/// Swaps the claim button for the video button when an ad is loaded. For example, Coin_50 with
	/// TypeValue 50 sets multiple to 4 and the label to GET 4X WITH VIDEO, and a watched video then
	/// pays 200.
	/// </summary>
	void UpdateVideoButton(bool isAdLoaded)
	{
		if (isAdLoaded)
		{
			if (dialogContext.Type == GiftType.Coin_100)
			{
				multiple = 3;
			}
			else if (dialogContext.Type == GiftType.Coin_50)
			{
				multiple = 4;
			}
			else if (dialogContext.Type == GiftType.Coin_200)
			{
				multiple = 2;
			}

			watchVideoText.text = string.Format("GET {0}X WITH VIDEO", multiple);
		}

		claimBtn.gameObject.SetActive(!isAdLoaded);
		watchVideoBtn.gameObject.SetActive(isAdLoaded);
	}

	private void Update()
	{
	}


	public void OnCloseClicked()
	{
		// Closing still pays coin gifts unless the dialog came from a notification, so dismissing
		// does not forfeit the coins.
		if ((dialogContext.Type == GiftType.Coin_100 ||
		    dialogContext.Type == GiftType.Coin_50 ||
		    dialogContext.Type == GiftType.Coin_150 ||
		    dialogContext.Type == GiftType.Coin_250 ||
		    dialogContext.Type == GiftType.Coin_300 ||
		    dialogContext.Type == GiftType.Coin_500 ||
		    dialogContext.Type == GiftType.Coin_200) && !dialogContext.IsFromNotify)
			{
				AddCoinsAnimation.AddCoins(dialogContext.TypeValue, image.transform.position, true);
			}
			else if (dialogContext.Type == GiftType.Hint)
			{
				Reg.EventDispatcher.DispatchEvent<AppEvent>(new AppEvent("get_free_hint"));
			}

			// Lucky-spin gifts send close_dialog before Close, which may then also send
			// go_next_level.
			if (dialogContext.IsFromFloatLuckySpin)
			{
				Reg.EventDispatcher.DispatchEvent<AppEvent>(new AppEvent("close_dialog"));
			}

			Close();
	}

	public void OnPositiveButtonClick()
	{
		if (dialogContext.Type == GiftType.Coin_100 ||
		    dialogContext.Type == GiftType.Coin_50 ||
		    dialogContext.Type == GiftType.Coin_150 ||
		    dialogContext.Type == GiftType.Coin_250 ||
		    dialogContext.Type == GiftType.Coin_300 ||
		    dialogContext.Type == GiftType.Coin_500 ||
		    dialogContext.Type == GiftType.Coin_200)
		{
			// Pays the base amount. The video path pays TypeValue times multiple instead.
			AddCoinsAnimation.AddCoins(dialogContext.TypeValue, image.transform.position, true);
			if (dialogContext.IsFromFloatLuckySpin)
			{
				Reg.EventDispatcher.DispatchEvent<AppEvent>(new AppEvent("close_dialog"));
			}
		}
		else if (dialogContext.IsFromNotify && dialogContext.Type == GiftType.Ball &&
		         dialogContext.BallType != BallType.None)
		{
			// A ball gift from a notification that names a ball selects that ball and starts a
			// game.
			BallManager.Instance.SelectBall(dialogContext.BallType, true);
			Reg.EventDispatcher.DispatchEvent<AppEvent>(new AppEvent("start_game"));
		}

		Close();
	}

	public override void Close()
	{
		// go_next_level is dispatched after base.Close has run, for any button path that ends in
		// Close.
		base.Close();
		if (dialogContext.IsGoNextLevel)
		{
			Reg.EventDispatcher.DispatchEvent<AppEvent>(new AppEvent("go_next_level"));
		}
	}

	private void OnDestroy()
	{
		if (rewardImageAnim)
		{
			rewardImageAnim.StopAnim();
		}

		// Mirrors the lucky-spin check in Show that added these listeners.
		if (dialogContext.IsFromFloatLuckySpin)
		{
			Reg.EventDispatcher.RemoveEventListener<AppEvent>("FLSVideoLoaded", OnVideoLoaded);
			Reg.EventDispatcher.RemoveEventListener<AppEvent<string>>("FLSVideoRewarded", OnVideoReward);
			Reg.EventDispatcher.RemoveEventListener<AppEvent>("FLSVideoClosed", OnVideoClosed);
		}
	}

	public void OnVideoClicked()
	{
		// For hints, this is the USE NOW button set up in Show, so it spends the hint and closes
		// without showing an ad.
		if (dialogContext.Type == GiftType.Hint)
		{
			Reg.EventDispatcher.DispatchEvent<AppEvent>(new AppEvent("use_hint"));
			Reg.EventDispatcher.DispatchEvent<AppEvent>(new AppEvent("close_dialog"));
			Close();
		}
		else
		{
			AppHintRewardAd.FloatLuckySpin.ShowAd();
		}
	}

	private void OnVideoLoaded(AppEvent evt)
	{
		// Acts only while the video button is active. It re-reads the ad state, which also
		// recomputes multiple.
		if (dialogContext.IsFromFloatLuckySpin && watchVideoBtn.gameObject.activeSelf)
		{
			watchVideoBtn.interactable = true;
			UpdateVideoButton(AppHintRewardAd.FloatLuckySpin.IsLoadedWhenShow());
		}
	}

	private void OnVideoReward(AppEvent<string> evt)
	{
		isRewarded = true;
	}

	private void OnVideoClosed(AppEvent evt)
	{
		if (isRewarded)
		{
			// For example, Coin_100 with TypeValue 100 and multiple 3 pays 300. Nothing is paid if
			// the video closed without a reward event.
			AddCoinsAnimation.AddCoins(dialogContext.TypeValue * multiple, image.transform.position, true);
			Reg.EventDispatcher.DispatchEvent<AppEvent>(new AppEvent("close_dialog"));
			isRewarded = false;
			Close();
		}
	}

	private void ShowEffectBall(BallType ballType)
	{
		// The effect starts at zero scale and grows to full size over 0.2 seconds.
		ballEffectContainer.GetComponent<BallEffectContainer>().AddEffect(ballType);
		ballEffectContainer.transform.localScale = Vector3.zero;
		ballEffectContainer.transform.DOScale(Vector3.one,0.2f);
	}
}
