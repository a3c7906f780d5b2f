/*
 * Holds one challenge mode's settings read from a JSON node: its level id list, per-chapter level
 * and revive limits, and a name that prefers a localization key.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class ChallengeConfig {
	public int order;
	public int id;
	private string name;
	public string nameKey;
	public string namePrefix;
	public int levelCountPerChapter;
	public List<int> levels;
	public int maxReviveCountPerChapter;
	public int failCountShowBack;

	public string DisplayName {
		get {
			if (!String.IsNullOrEmpty (nameKey))
			{
				return LocalizedText.Text(nameKey);
			}
			return name;
		}
	}

	public ChallengeConfig (JSONNode jsonNode)
	{
		this.id = jsonNode ["id"].AsInt;
		this.order = jsonNode ["order"].AsInt;
		this.levels = new List<int> ();
		this.name = jsonNode ["name"].Value;
		this.nameKey = jsonNode ["name_key"].Value;
		this.namePrefix = jsonNode ["name_prefix"].Value;
		this.levelCountPerChapter = jsonNode ["level_count_per_chapter"].AsInt;
		this.maxReviveCountPerChapter = jsonNode ["max_revive_count_per_chapter"].AsInt;
		this.failCountShowBack = jsonNode ["fail_count_show_back"].AsInt;
		foreach (JSONNode level in jsonNode["levels"].AsArray) {
			this.levels.Add (level.AsInt);
		}
	}

	public int GetLevelCount() {
		return levels.Count;
	}

	/// <summary>
	/// order is one-based, so order 1 returns levels[0]; an order past the end, such as 7 with 5
	/// levels, returns the first level id, or 1 when the list is empty.
	/// </summary>
	public int GetLevelId(int order) {
		if (order > levels.Count)
		{
			return levels.Count > 0 ? levels[0]:1;
		}
		return levels [order - 1];
	}

	public int GetChapterCount() {
		// Integer division drops a partial last chapter: 10 levels at 3 per chapter gives 3.
		return levels.Count / levelCountPerChapter;
	}

}
