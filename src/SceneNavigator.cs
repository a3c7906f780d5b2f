/*
 * Moves between the game's scenes through TransitionHelper or a direct SceneManager.LoadScene, and
 * keeps navigation state in public static fields, which outlive scene loads. Every public method
 * returns at once while a transition is animating, so overlapping requests are dropped rather than
 * queued. mIsChallenge decides the route back: the challenge-list and challenge-start methods set
 * it, the three-argument GotoLevelList clears it, and GoBack reads it to choose between home and
 * the level or chapter lists.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneNavigator
{
	public static int mTargetLevel = 1;
	public static int mChallengeRebornIndex = -1;
	public static bool mIsRefresh = false;
	public static bool mIsForward = false;
	public static bool mShowHint = false;
	public static bool mIsChallenge = false;

	public static void GoHome()
	{
		if (TransitionHelper.Instance.IsTransitionAnimating()){
			return;
		}
		SceneNavigator.mIsForward = false;
		
		TransitionHelper.Instance.DoTransition(UserStrategy.GetHomeSceneName(),false);
	}

	public static void GotoLevelList(bool forward, int targetLevel)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating())
		{
			return;
		}
		// CurrentLevel gets the unclamped value here; only mTargetLevel is clamped in the overload
		// below.
		GameRecord.CurrentLevel = targetLevel;
		GotoLevelList(forward, targetLevel, true);
	}

	public static void GotoLevelList(bool forward, int targetLevel, bool isAnim)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating())
		{
			return;
		}
		SceneNavigator.mIsForward = forward;
		// With a MaxLevelCount of 100, a targetLevel of 0 becomes 1 and 150 becomes 100.
		SceneNavigator.mTargetLevel = Math.Min(Math.Max(targetLevel, 1), GameRecord.MaxLevelCount); // outside the table: the nearest chapter
		SceneNavigator.mIsChallenge = false;
		if (isAnim)
		{
			TransitionHelper.Instance.DoTransition("LevelList", forward);
		}
		else
		{
			SceneManager.LoadScene("LevelList");
		}
	}

	public static void GotoChapterList(bool forward)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating())
		{
			return;
		}
		GotoChapterList(forward, true);
	}

	public static void GotoChapterList(bool forward, bool isAnim)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating())
		{
			return;
		}
		SceneNavigator.mIsForward = forward;
		if (isAnim)
		{
			TransitionHelper.Instance.DoTransition("ChapterList", forward);
		}
		else
		{
			SceneManager.LoadScene("ChapterList");
		}
	}

	public static void GotoSettings(bool forward)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating())
		{
			return;
		}
		TransitionHelper.Instance.DoTransition("Settings", forward);

	}

	public static void GotoLevel(int level, bool animated = true)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating())
		{
			return;
		}
		SceneNavigator.mIsForward = true;
		// Unlike GotoLevelList, an out-of-range level falls back to 1 rather than to the nearest
		// bound: with a MaxLevelCount of 100, 101 becomes 1. The level is saved before loading,
		// and the scene name uses GetRealLevelId, not the raw number.
		if (level > GameRecord.MaxLevelCount || level < 1)
		{
			level = 1;
		}
		GameRecord.CurrentLevel = level;
		GameRecord.Save();

		if (animated)
		{
			TransitionHelper.Instance.DoTransition("Level" + GameRecord.GetRealLevelId(level), true);
		}
		else
		{
			SceneManager.LoadScene("Level" + GameRecord.GetRealLevelId(level));
		}

	}

	public static void RefreshLevel(int level, bool refreshWithShowHint)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating()){
			return;
		}
		SceneNavigator.mIsForward = true;
		SceneNavigator.mShowHint = refreshWithShowHint;
		TransitionHelper.Instance.DoTransition("Level" + GameRecord.GetRealLevelId(level), true);
		
	}

	public static void GoBack()
	{
		if (TransitionHelper.Instance.IsTransitionAnimating()){
			return;
		}
		// This is set before routing, so the level-list return below passes forward as false.
		SceneNavigator.mIsForward = false;
		Scene scene = SceneManager.GetActiveScene();
		// The level list leads back to the chapter list, or home after a challenge. The chapter
		// list and settings lead home. Any other scene, including a level or the challenge list,
		// clears the video record flag and returns home in challenge mode or to the level list at
		// CurrentLevel.
		if (scene.name.Equals("LevelList"))
		{
			if (SceneNavigator.mIsChallenge)
			{
				GoHome();
			}
			else
			{
				GotoChapterList(false);
			}
		}
		else if (scene.name.Equals("ChapterList") || scene.name.Equals("Settings"))
		{
			GoHome();
		}
		else
		{
			Reg.videoRecordStatus = false;
			if (SceneNavigator.mIsChallenge)
			{
				GoHome();
			}
			else
			{
				GotoLevelList(SceneNavigator.mIsForward, GameRecord.CurrentLevel);
			}
		}
	}

	/// <summary>
	/// to challenge list
	/// </summary>
	public static void GotoChanllengeList(bool forward = true, bool animated = true)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating())
		{
			return;
		}
		SceneNavigator.mIsChallenge = true;
		SceneNavigator.mIsForward = forward;
		if (animated)
		{
			TransitionHelper.Instance.DoTransition("ChallengeList", forward);
		}
		else
		{
			SceneManager.LoadScene("ChallengeList");
		}
	}

	/// <summary>
	/// start one challenge
	/// </summary>
	/// <param name="challengeId">challenge id</param>
	public static void StartChallenge(int challengeId, bool animated = true)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating()){
			return;
		}
		// The challenge is started before GotoChallenge, which reads
		// ChallengeInfos.Instance.currentLevelId to name the scene.
		GameRecord.ResetRemainingCount(challengeId);
		ChallengeInfos.Instance.StartChallenge(challengeId);
		GotoChallenge(animated);
	}

	public static void ReStartChallenge(bool animated = true)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating())
		{
			return;
		}
		ChallengeInfos.Instance.Restart();
		GotoChallenge(animated);
	}

	public static void GotoChallenge(bool animated = true)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating())
		{
			return;
		}
		// A fresh entry resets the hit counters, recomputes stage difficulties and sets the reborn
		// index to -1. RefreshChallenge leaves the counters untouched and passes its own
		// rebornIndex.
		Reg.HitHead = 0;
		Reg.HitHeadOffsetForTimeCalc = 0;
		Reg.CurrentStageDifficulties = BlockSpawner.GetStageDifficulity(Reg.CalculateStage(-1));
		SceneNavigator.mIsChallenge = true;
		SceneNavigator.mIsForward = true;
		SceneNavigator.mChallengeRebornIndex = -1;
		int levelId = ChallengeInfos.Instance.currentLevelId;
		if (animated)
		{
			TransitionHelper.Instance.DoTransition("Level" + levelId, true);
		}
		else
		{
			SceneManager.LoadScene("Level" + levelId);
		}
	}

	public static void RefreshChallenge(int levelId, int rebornIndex, bool animated = true)
	{
		if (TransitionHelper.Instance.IsTransitionAnimating()){
			return;
		}
		SceneNavigator.mIsChallenge = true;
		SceneNavigator.mChallengeRebornIndex = rebornIndex;
		SceneNavigator.mIsForward = true;
		if (animated)
		{
			TransitionHelper.Instance.DoTransition("Level" + levelId, true);
		}
		else
		{
			SceneManager.LoadScene("Level" + levelId);
		}
	}
}
