/*
 * Boots the app from the splash scene and picks the first screen. Awake creates the game record,
 * registers the hint reward ad callbacks and sets up video before Start runs. Start disables
 * multi-touch and loads the home scene from UserStrategy unless a launch notification already
 * routed elsewhere.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashController : MonoBehaviour
{
	void Awake()
	{
		new GameRecord();
		AppHintRewardAd.RegisterAllAdCallbacks(AndroidAdBridge.Instance);
		VideoController.Instance.Setup();
	}

	// Use this for initialization
	void Start ()
	{
		Input.multiTouchEnabled = false;

		// HandeleNotification navigates on its own, so home is loaded only when it returns false,
		// avoiding a second scene load.
		if (!HandeleNotification())
		{
			SceneManager.LoadScene(UserStrategy.GetHomeSceneName());
		}
	}

	public bool HandeleNotification()
	{
		bool isFromNotification = false;
		// Branches are tested in order and at most one runs; each is skipped when its Reg flag is
		// already set.
		if (!Reg.isFromHintNotify && PlatformUtils.IsFromHintVideoNotify()) {
			// Opens the level list at the first unpassed level, e.g. MaxPassedLevel 12 gives 13.
			SceneNavigator.GotoLevelList(true, GameRecord.MaxPassedLevel + 1, false);
			isFromNotification = true;
		}
		else if (!Reg.isFromStickManNotify && PlatformUtils.IsFromStickManNotify()) {
			SceneNavigator.GotoLevelList(true, GameRecord.MaxPassedLevel + 1, false);
			isFromNotification = true;
		}
		else if (!Reg.isFromSuperBundleNotify && PlatformUtils.IsFromSuperBundleNotify()) {
			SceneManager.LoadScene(UserStrategy.GetHomeSceneName());
			isFromNotification = true;
		}
		else if (!Reg.isFromChallengeNotify && PlatformUtils.IsFromChallengeNotify()) {
			string levelName = GameRecord.GetLevelName(GameRecord.CurrentLevel);
			SceneNavigator.mIsChallenge = true;
			SceneNavigator.GotoChanllengeList(false, true);
			PlatformUtils.ReportEvent("ch_entry", "notify", levelName);
			isFromNotification = true;
		}
		else if (!Reg.isFromVideoCommentNotify && PlatformUtils.IsFromVideoLikeNotify()) {
			int videoLevelId = PlatformUtils.GetVideoLikeNotifyDisplayLevel();
			// A display level of 0 falls back to the home scene; any other value is a level id
			// converted to its list order.
			if (videoLevelId == 0) {
				SceneManager.LoadScene(UserStrategy.GetHomeSceneName());
			} else {
				int videoOrder = GameRecord.GetOrderById(videoLevelId);
				SceneNavigator.GotoLevelList(true, videoOrder, false);
			}
			
			isFromNotification = true;
		}
		else if (!Reg.isFromRewardNotify && PlatformUtils.IsFromRewardNotify()) {
			SceneManager.LoadScene(UserStrategy.GetHomeSceneName());
			isFromNotification = true;
		}

		return isFromNotification;
	}
}
