/*
 * Writes the shared GameData as JSON to a file under the persistent data path and reads it back.
 */
using UnityEngine;
using System.IO;

public static class SaveLoad {
	public static void SaveGame() {
		GameData gameData = GameData.getSharedGamedata ();
		string json = JsonUtility.ToJson (gameData);
		File.WriteAllText (Application.persistentDataPath + "/savedGames.gd", json);
	}

	/// <summary>
	/// A missing file, an unreadable file or JSON that parses to null all fall back to a fresh
	/// GameData with default values.
	/// </summary>
	public static GameData LoadGame() {
		if (File.Exists (Application.persistentDataPath + "/savedGames.gd")) {
			try {
				string json = File.ReadAllText (Application.persistentDataPath + "/savedGames.gd");
				GameData gameData = JsonUtility.FromJson<GameData> (json);
				if (gameData == null) {
					gameData = new GameData ();
				}
				return gameData;
			} catch {
				return new GameData ();
			}
		} else {
			return new GameData ();
		}
	}
}
