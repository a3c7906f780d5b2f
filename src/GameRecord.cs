/*
 * Keeps the player's progress as static state: coins, hearts, the current and highest passed
 * level, and stars, plus the level and chapter layout from the "levels" text asset. The static
 * constructor builds the play order by joining each chapter's level ids, so a 1-based level number
 * maps to a real level id through that list. Saved progress is loaded only when an instance is
 * constructed. Each change to coins, hearts or passed levels writes the whole record back to
 * PlayerPrefs as one JSON string.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class GameRecord
{
	private const string RecordKey = "game_record";

	private static List<ChapterInfo> chapters = new List<ChapterInfo>();
	private static List<int> levels = new List<int>(); // real level ids in play order
	private static Dictionary<int, LevelInfo> levelInfos = new Dictionary<int, LevelInfo>();
	private static float hearts;
	private static int score;
	private static int remainingCount;

	public static int CoinsVolume { get; private set; }
	public static int CurrentLevel { get; set; } = 1;
	public static int MaxPassedLevel { get; private set; }
	public static StarInfos StarInfo { get; private set; } = new StarInfos();

	public static int ChallengeRetryCount;
	public static int retryCount;
	public static int retryLevel;
	public static int continueRetryCount;

	static GameRecord()
	{
		JSONNode data = JSON.Parse(Resources.Load<TextAsset>("levels").text);
		foreach (JSONNode node in data["chapters"].AsArray) {
			// Each chapter is given the order number its first level will have, one past the
			// levels added so far.
			ChapterInfo chapter = new ChapterInfo(node, levels.Count + 1);
			chapters.Add(chapter);
			levels.AddRange(chapter.levels);
		}
		foreach (JSONNode node in data["levels"].AsArray) {
			levelInfos[node["id"].AsInt] = new LevelInfo(node);
		}
	}

	public GameRecord()
	{
		// With no saved record, the current static values are serialised and read back, so the
		// defaults stay.
		ReadRecord(PlayerPrefs.GetString(RecordKey, GetRecordString()));
	}

	public static int MaxLevelCount {
		get { return levels.Count; }
	}

	public static int TutorialLevelCount {
		get { return chapters[0].LevelCount; }
	}

	// the next level, unless it opens a chapter that the last one's stars (or coins) have not unlocked
	public static int MaxAvailableLevel {
		get {
			// Capped, so after the final level is passed this still points at the last level.
			int level = Math.Min(MaxPassedLevel + 1, MaxLevelCount);
			ChapterInfo last = GetChapterByLevel(level - 1);
			// Example: with MaxPassedLevel 10 and a non-tutorial chapter ending at level 10 whose
			// stars are short of its unlock count, level 11 is withheld and 10 is returned. The
			// check is skipped when the chapter id is below maxUnlockedChapter. With
			// MaxPassedLevel 0, no chapter holds level 0, so 1 is returned.
			if (last != null && !last.IsTutorial && last.GetLastLevel() == level - 1
				&& last.id >= StarInfo.maxUnlockedChapter && last.Star < last.UnlockNextChapterStarNum) {
				return level - 1;
			}
			return level;
		}
	}

	public static ChapterInfo CurrentChapter {
		get { return GetChapterByLevel(CurrentLevel); }
	}

	public static int GetRealLevelId(int level)
	{
		// The level is 1-based; 0, or anything past MaxLevelCount, throws
		// ArgumentOutOfRangeException.
		return levels[level - 1];
	}

	public static int GetOrderById(int levelId)
	{
		// An id that is not in the play order gives 0.
		return levels.IndexOf(levelId) + 1;
	}

	// tutorial levels count 1.., the chapters' levels count again from 1
	public static int GetDisplayLevel(int level)
	{
		// For example, with 5 tutorial levels, level 8 displays as 3 and level 4 stays 4.
		return IsTutorialLevel(level) ? level : level - TutorialLevelCount;
	}

	public static string GetLevelName(int level)
	{
		return "Level" + GetRealLevelId(level);
	}

	public static bool IsTutorialLevel(int level)
	{
		return level <= TutorialLevelCount;
	}

	public static ChapterInfo GetChapterByLevel(int level)
	{
		// Returns null for a level outside every chapter.
		return chapters.Find(c => level >= c.startLevel && level <= c.GetLastLevel());
	}

	public static List<LevelCellInfo> GetLevelInfos()
	{
		List<LevelCellInfo> infos = new List<LevelCellInfo>();
		for (int level = 1; level <= MaxLevelCount; level++) {
			infos.Add(new LevelCellInfo { Level = level });
		}
		return infos;
	}

	public static List<LevelCellInfo> getAvailableLevelsInfos()
	{
		// The first MaxAvailableLevel cells, which are levels 1 through MaxAvailableLevel.
		return GetLevelInfos().GetRange(0, MaxAvailableLevel);
	}

	public static LevelInfo GetLevelInfo(int level)
	{
		LevelInfo info;
		// Null when the asset has no entry for that real id.
		levelInfos.TryGetValue(GetRealLevelId(level), out info);
		return info;
	}

	public static void Win(int level)
	{
		// Replaying an earlier level never lowers the record.
		MaxPassedLevel = Math.Max(MaxPassedLevel, level);
		Save();
	}

	public static void AddCoins(int coins)
	{
		CoinsVolume += coins;
		// Saved before notifying, so listeners read the stored count.
		Save();
		Reg.OnCoinCountChanged.Invoke();
	}

	public static void CostCoins(float coins)
	{
		// The fraction is cut off before subtracting, so 2.7 costs 2 coins.
		AddCoins(-(int)coins);
	}

	public static void AddHearts(float count)
	{
		hearts += count;
		Save();
	}

	public static void ResetScore()
	{
		// The score is not part of the saved record, so this change is never written.
		score = 0;
	}

	public static void ResetRemainingCount(int challengeId)
	{
		remainingCount = 0;
	}

	public static void Save()
	{
		// The whole record is rewritten and flushed at once.
		PlayerPrefs.SetString(RecordKey, GetRecordString());
		PlayerPrefs.Save();
	}

	public static string GetRecordString()
	{
		JSONObject record = new JSONObject();
		record["coins"] = CoinsVolume;
		record["hearts"] = hearts;
		record["current_level"] = CurrentLevel;
		record["max_passed_level"] = MaxPassedLevel;
		record["max_unlocked_chapter"] = StarInfo.maxUnlockedChapter;
		JSONArray stars = new JSONArray();
		foreach (int star in StarInfo.starNumPerLevel) {
			stars.Add(star);
		}
		record["stars"] = stars;
		return record.ToString();
	}

	// an empty answer: no cloud save yet, nothing to restore
	public static void RestoreRecordData(string json)
	{
		if (string.IsNullOrEmpty(json)) {
			return;
		}
		ReadRecord(json);
		// The restored data is saved locally and the coin displays are told to refresh.
		Save();
		Reg.OnCoinCountChanged.Invoke();
	}

	private static void ReadRecord(string json)
	{
		JSONNode record = JSON.Parse(json);
		CoinsVolume = record["coins"].AsInt;
		hearts = record["hearts"].AsFloat;
		CurrentLevel = record["current_level"].AsInt;
		MaxPassedLevel = record["max_passed_level"].AsInt;
		// A fresh StarInfos replaces the old one, so stars are not merged with earlier data.
		// Chapter and total stars are recomputed after the list is filled.
		StarInfo = new StarInfos();
		StarInfo.maxUnlockedChapter = record["max_unlocked_chapter"].AsInt;
		foreach (JSONNode star in record["stars"].AsArray) {
			StarInfo.starNumPerLevel.Add(star.AsInt);
		}
		StarInfo.CalcChapterAndTotalStar();
	}
}
