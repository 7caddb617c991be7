/*
 * Home menu canvas. Each button logs an analytics event and then does one thing: opens a popup
 * prefab from Resources, shows the leaderboard, opens the rating page, buys ad removal, or toggles
 * the day/night theme.
 */
using UnityEngine;

public class CanvasMainMenu : CanvasGame {

	/// <summary>
	/// base.Start slides the main panel in before the screen view is logged.
	/// </summary>
	public override void Start(){
		base.Start ();
		GlobalServices.googleAnalytics.LogScreen ("Home");
	}

	void Update () {
	}

	public void ButtonPlay(){
		GlobalServices.googleAnalytics.LogEvent ("Home", "Click", "Play", 0);
		// Each press instantiates a fresh popup from the prefab.
		var popup = Resources.Load ("Prefab/CanvasNewGame") as GameObject;
		GameObject.Instantiate (popup);
	}

	public void ButtonLeader(){
		GlobalServices.googleAnalytics.LogEvent ("Home", "Click", "Leaderboard", 0);
		Social.ShowLeaderboardUI ();
	}

	public void ButtonSettings(){
		GlobalServices.googleAnalytics.LogEvent ("Home", "Click", "Settings", 0);
		var popup = Resources.Load ("Prefab/CanvasSelectSkin") as GameObject;
		GameObject.Instantiate (popup);
	}

	public void ButtonRate(){
		GlobalServices.googleAnalytics.LogEvent ("Home", "Click", "Rate", 0);
		Application.OpenURL ("market://details?id=com.dorlario.twelvetwelve");
	}

	public void ButtonNoAds(){
		GlobalServices.googleAnalytics.LogEvent ("Home", "Click", "Remove Ads", 0);
		Soomla.Store.StoreInventory.BuyItem (InAppAssets.REMOVE_ADS_PRODUCT_ID);
	}

	public void ButtonToogleDayNight(){
		GlobalServices.googleAnalytics.LogEvent ("Home", "Click", "Change Day/Night Mode", 0);
		ThemeModeController.ToogleThemeMode ();
	}
}
