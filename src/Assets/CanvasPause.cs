using UnityEngine;
using UnityEngine.UI;
public class CanvasPause : CanvasGame {
	public Sprite spriteSoundOn;
	public Sprite spriteSoundOff;
	public Sprite spriteThemeDay;
	public Sprite spriteThemeNight;
	public Button buttonToogleTheme;
	public Button buttonToogleSound;
	public Image imgButtonToogleTheme;
	public Image imgButtonToogleSound;
	// Use this for initialization
	public override void Start () {
		base.Start ();

		UpdateSoundButton ();
		UpdateThemeButton ();
	}

	// Update is called once per frame
	void Update () {

	}

	public void RestartGame() {
		#if UNITY_ANDROID
		GlobalServices.googleAnalytics.LogEvent("Pause Game", "Click", "Restart", 0);
		#endif
		HidePanelMain ();
		GameController.sharedGameController.RestartGame ();
	}

	public void BackToHome() {
		#if UNITY_ANDROID
		GlobalServices.googleAnalytics.LogEvent("Pause Game", "Click", "Back To Home", 0);
		#endif
		Application.LoadLevel ("MainMenuScene");
	}

	public void ToogleTheme() {
		#if UNITY_ANDROID
		GlobalServices.googleAnalytics.LogEvent("Pause Game", "Click", "Change Day/Night", 0);
		#endif
		ThemeModeController.ToogleThemeMode ();
		UpdateThemeButton ();
	}

	public void ToogleSound() {
		#if UNITY_ANDROID
		GlobalServices.googleAnalytics.LogEvent("Pause Game", "Click", "Sound On/Off", 0);
		#endif
		GameData gameData = GameData.getSharedGamedata ();
		gameData.isSoundOff = !gameData.isSoundOff;
		if (gameData.isSoundOff) {
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}
		UpdateSoundButton ();
	}

	public void UpdateThemeButton() {
		GameData gameData = GameData.getSharedGamedata ();
		if (gameData.isDayMode) {
			imgButtonToogleTheme.sprite = spriteThemeDay;
		} else {
			imgButtonToogleTheme.sprite = spriteThemeNight;
		}
		GameController.sharedGameController.UpdateSkin ();
	}

	public void UpdateSoundButton() {
		GameData gameData = GameData.getSharedGamedata ();
		imgButtonToogleSound.sprite = gameData.isSoundOff ? spriteSoundOff : spriteSoundOn;
	}

	public override void DidHidePanelMain()
	{
		GameController.sharedGameController.gameState = GameController.GameState.Playing;
		base.DidHidePanelMain ();
	}
}
