/*
 * Keeps the fixed skin list and the day or night theme, both stored in the shared GameData, and
 * recolours the main camera background on Start and on each theme toggle.
 */
using UnityEngine;

public class ThemeModeController : MonoBehaviour {
	public static SkinData[] skins = new SkinData[] {
		new SkinData ("Square", true),
		new SkinData ("Round", true),
		new SkinData ("Gem")
	};

	public static SkinData currentSkin {
		get { return skins [GameData.getSharedGamedata ().currentSkinIndex]; }
	}

	void Start () {
		UpdateBackgroundColor ();
	}

	public static void UpdateToSkinIndex (int index) {
		GameData.getSharedGamedata ().currentSkinIndex = index;
	}

	public static void ToNextSkin () {
		// Wraps around the list: with three skins, index 2 goes to (2 + 1) % 3 = 0.
		UpdateToSkinIndex ((GameData.getSharedGamedata ().currentSkinIndex + 1) % skins.Length);
	}

	public static void ToogleThemeMode () {
		GameData gameData = GameData.getSharedGamedata ();
		gameData.isDayMode = !gameData.isDayMode;
		UpdateBackgroundColor ();
	}

	static void UpdateBackgroundColor () {
		if (GameData.getSharedGamedata ().isDayMode) {
			Camera.main.backgroundColor = Utilities.hexToColor ("#F2F2F2");
		} else {
			Camera.main.backgroundColor = Utilities.hexToColor ("#2B2B2B");
		}
	}
}
