/*
 * Serializable description of a level: its area, its 1-based rank, and whether it is a multiplayer
 * variant. GetResourcesPrefabKey builds a key from an optional "m", a two-letter area code and the
 * rank padded to two digits. For example, multiplayer Jungle rank 7 gives "mjl07". An area outside
 * the three cases gets no area code.
 */
using UnityEngine;

[System.Serializable]
public class LevelData  {
  public enum SpecialLevelType : int {
    None = 0,
    Multiplayer
  }

	private const string kRankStringFormat = "D2";  // e.g. 01

	public LevelArea levelArea;
	public int rankNumber;  // 1-based
  public SpecialLevelType specialLevelType; // level natural or multiplayer?

	public LevelData() {
	}

	/// <summary>
	/// Leaves specialLevelType at None; callers set Multiplayer afterwards.
	/// </summary>
	public LevelData(LevelArea area, int rank) {
		levelArea = area;
		rankNumber = rank;
	}

	public string GetResourcesPrefabKey() {
    string result;
    if (specialLevelType == SpecialLevelType.Multiplayer) {
      result = "m";
    }
    else {
      result = string.Empty;
    }
    	
		switch(levelArea) {
		case LevelArea.Mountain:
			result += "ml";
			break;
		case LevelArea.River:
			result += "rl";
			break;
		case LevelArea.Jungle:
			result += "jl";
			break;		
		}

		result += rankNumber.ToString(kRankStringFormat);
		return result;
	}
}
