using UnityEngine;
using UnityEngine.UI;
public class CanvasNewGame :CanvasGame {
	GameController.GameMode gameMode;
	public CanvasNewGame() {
	}
	// Update is called once per frame
	void Update () {

	}

	public void ButtonClassic () {
		#if UNITY_ANDROID
		GlobalServices.googleAnalytics.LogEvent("Home", "Play", "Classic", 0);
		#endif
		gameMode = GameController.GameMode.Classic;
		HidePanelMain ();
	}

	public void ButtonBombMode() {
		#if UNITY_ANDROID
		GlobalServices.googleAnalytics.LogEvent("Home", "Play", "Bomb", 0);
		#endif
		gameMode = GameController.GameMode.Bomb;
		HidePanelMain ();
	}

	public override void DidHidePanelMain () {
		base.DidHidePanelMain ();
		if (gameMode != GameController.GameMode.None) {
			GameController.gameMode = gameMode;
			Application.LoadLevel ("GameScene");
		}
	}
}
