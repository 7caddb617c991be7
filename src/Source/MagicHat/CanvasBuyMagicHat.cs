/*
 * Magic hat shop popup. Its buttons log an analytics event, then buy the three-hat pack or ad
 * removal through the store, hide the popup, or open the tutorial popup on top of it.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

public class CanvasBuyMagicHat : CanvasGame {

	public void ButtonBuyMagicHat(){
		GlobalServices.googleAnalytics.LogEvent ("Magic Hat Menu", "Click", "Buy", 0);
		StoreInventory.BuyItem (InAppAssets.THREE_MAGIC_HATS);
	}

	public void ButtonNoAds(){
		GlobalServices.googleAnalytics.LogEvent ("Magic Hat Menu", "Click", "Remove Ads", 0);
		StoreInventory.BuyItem (InAppAssets.REMOVE_ADS_PRODUCT_ID);
	}

	public void ButtonBack(){
		GlobalServices.googleAnalytics.LogEvent ("Magic Hat Menu", "Click", "Back", 0);
		HidePanelMain ();
	}

	public void ButtonQuestion(){
		GlobalServices.googleAnalytics.LogEvent ("Magic Hat Menu", "Click", "View Tutorial", 0);
		var popup = Resources.Load ("Prefab/CanvasMagicHatTutorial") as GameObject;
		GameObject.Instantiate (popup);
	}
}
