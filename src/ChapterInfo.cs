/*
 * Describes one chapter built from JSON plus the level number it starts at, and answers progress
 * questions from the saved game record: stars earned, passed or locked state, and how many levels
 * have a star. Its levels take the consecutive numbers from startLevel to GetLastLevel.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class ChapterInfo {
	public int id;
	private string name;
	public int unlockNextChapterStarNum;
	public string Name {
		get {
			// Chapter id 1 is shown as the tutorial, so later chapters are numbered from one: id 3
			// reads as chapter 2.
			return id == 1 ? LocalizedText.Text("tutorial"):LocalizedText.Text("chapter") + " " + (id - 1);
		}
	}
	public List<int> levels;

	public int Star {
		get {
			return GameRecord.StarInfo.GetChapterStar(id);
		}
	}

	public bool IsTutorial {
		get {
			return "Tutorial".Equals (name);
		}
	}

	public int LevelCount {
		get {
			return levels.Count;
		}
	}

	public int startLevel;

	public int StartLevelId {
		get {
			return this.levels [0];
		}
	}

	public int UnlockNextChapterStarNum {
		get {
			return unlockNextChapterStarNum;
		}
	}

	public ChapterInfo(JSONNode jsonNode, int start) {
		this.id = jsonNode ["id"].AsInt;
		this.name = jsonNode ["name"].Value;
		this.unlockNextChapterStarNum = jsonNode ["unlock_next_condition"].AsInt;
		this.startLevel = start;
		this.levels = new List<int> ();
		foreach (JSONNode level in jsonNode["levels"].AsArray) {
			this.levels.Add (level.AsInt);
		}
	}

	public string GetStarInfoText() {
		// Each level can earn at most three stars, so 5 levels give a denominator of 15.
		return string.Format("{0}/{1}", Star, LevelCount * 3);
	}

	public bool IsPassed {
		get {
			// Chapters below the highest unlocked chapter count as passed without checking their
			// levels.
			if (IsTutorial || id < GameRecord.StarInfo.maxUnlockedChapter)
			{
				return true;
			}
			else
			{
				return (startLevel + LevelCount - 1) <= GameRecord.MaxPassedLevel;
			}
		} 
	}

	public bool IsLocked {
		get {
			if (IsTutorial || id <= GameRecord.StarInfo.maxUnlockedChapter || id <= 1)
			{
				return false;
			}
			else
			{
				// 上一章节已通关但由于回档原因还未解锁
				return startLevel > GameRecord.MaxAvailableLevel;
			}
		}
	}

	public int GetLastLevel() {
		return startLevel + LevelCount - 1;
	}

	public int GetPassLevelOfThisChapter() {
		int count = 0;
		StarInfos starInfos = GameRecord.StarInfo;
		for (int i = startLevel; i <= GetLastLevel (); i++) {
			if (starInfos.GetLevelStar (i) > 0)
				count++;
		}
		return count;
	}
}
