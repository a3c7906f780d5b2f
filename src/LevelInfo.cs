/*
 * Holds one level's next-level tip, read from its JSON "next_level_tip" field.
 */
using SimpleJSON;

public class LevelInfo {
	public string NextLevelTip;

	public LevelInfo(JSONNode jsonNode) {
		this.NextLevelTip = jsonNode ["next_level_tip"].Value;
	}
}
