/*
 * Skip-level button that slides into view after half a second. When clicked, it marks the current
 * level won and loads the next one, or goes to the chapter list after the last level. Showing and
 * clicking are reported with the level name, retry and hint counts, coin volume and whether the
 * skip is free. OnVideoReward sets a flag that OnVideoClosed consumes to run the same skip.
 * isFreeSkip is never changed from true, so the video icon stays hidden and the text sits at x 26.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SimpleJSON;

public class SkipButton : MonoBehaviour
{
	[SerializeField] private RectTransform rectTransform;

	[SerializeField] private Button skipButton;

	[SerializeField] private Image videoImage;

	[SerializeField] private Text skipText;

	private Sequence sequence;

	private string levelInfo;

	private bool isRewarded = false;

	private bool isFreeSkip = true;

	private void Start()
	{
		var rtSkipText = skipText.GetComponent<RectTransform>();

		var posX = 26;
		if (!isFreeSkip)
		{
			posX = 70;
		}

		rtSkipText.anchoredPosition = new Vector2(posX, rtSkipText.anchoredPosition.y);

		this.videoImage.gameObject.SetActive(!isFreeSkip);

		skipButton.onClick.AddListener(OnButtonClick);
		this.StartAnim();
		// levelInfo is read before LogFirebaseEvent runs, which sends it as level_name.
		this.levelInfo = GameRecord.GetLevelName(GameRecord.CurrentLevel);
		PlatformUtils.ReportEvent("skip", "show_" + (isFreeSkip ? "0" : "1"), levelInfo);
		LogFirebaseEvent("skip_show");
	}

	private void OnDestroy()
	{
		this.StopAnim();
	}

	private void OnSkipLevel()
	{
		// CurrentLevel + 1 above MaxLevelCount means there is no next level, and on this branch
		// the level is not recorded as won.
		if (GameRecord.CurrentLevel + 1 > GameRecord.MaxLevelCount)
		{
			SceneNavigator.GotoChapterList(true);
		}
		else
		{
			GameRecord.Win(GameRecord.CurrentLevel);
			SceneNavigator.GotoLevel(GameRecord.CurrentLevel + 1, true);
		}
		UserBehaviour.Instance.SetSkipLevelEnable(false);
		PlatformUtils.ReportEvent("skip", isFreeSkip ? "0" : "1", levelInfo);
		UserBehaviorUtil.TrackUserBehavior("game", "skip", levelInfo);
		LogFirebaseEvent("skip_click");
	}

	private void LogFirebaseEvent(string eventName)
	{
		var level = GameRecord.GetDisplayLevel(GameRecord.CurrentLevel);
		var retryCount = UserBehaviour.Instance.GetRetryCount(level);
		var useHintCount = UserBehaviour.Instance.GetUseHintCount(level);
		var paramObj = new JSONObject();
		paramObj.Add("level_name", levelInfo);
		paramObj.Add("retry_times", retryCount);
		paramObj.Add("use_hint_count", useHintCount);
		paramObj.Add("coin_volume", GameRecord.CoinsVolume);
		paramObj.Add("skip_free", isFreeSkip ? 0 : 1);
		FirebaseAnalyticsUtil.SendEvent(eventName, paramObj.ToString());
	}

	public void StartAnim()
	{
		sequence = DOTween.Sequence();

		var tweenStartPos = this.rectTransform.anchoredPosition.x;
		var tweenEndOffset = this.rectTransform.sizeDelta.x;

		sequence.AppendInterval(0.5f);
		// Slides left by the button's own width over 0.2 seconds; with width 150 at x 0, it ends
		// at -150.
		sequence.Append(rectTransform.DOAnchorPosX(tweenStartPos - tweenEndOffset, 0.2f).SetEase(Ease.OutQuart));
	}

#region UI_EVENTS

	void OnButtonClick()
	{
		OnSkipLevel();
	}

#endregion

	void StopAnim()
	{
		if (sequence != null)
		{
			sequence.Kill();
		}
	}

#region PUBLIC_API

	private void OnVideoReward(AppEvent<string> evt)
	{
		this.isRewarded = true;
	}

	private void OnVideoLoaded(AppEvent evt)
	{

	}

	private void OnVideoClosed(AppEvent evt)
	{
		if (this.isRewarded)
		{
			OnSkipLevel();
			this.isRewarded = false;
		}
	}

#endregion
}
