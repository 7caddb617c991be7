/*
 * Holds persisted scores, magic hat count and display settings as one shared, lazily loaded
 * object.
 */
using System;

[Serializable]
public class GameData {
	private static GameData sharedGameData;

	public bool isRated = false;
	public bool isAdmobEnable = true;

	public int bestScored = 0;
	public int bestScoredBomb = 0;
	public int numMagicHat = 3;

	public bool isDayMode = false;
	public int currentSkinIndex = 0;
	public bool isSoundOff = false;

	/// <summary>
	/// The first call loads from disk, and later calls return that cached object.
	/// </summary>
	public static GameData getSharedGamedata() {
		if (sharedGameData == null) {
			sharedGameData = SaveLoad.LoadGame();
		}
		return sharedGameData;
	}
}
