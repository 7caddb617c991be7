/*
 * Lives across scene loads. On Awake it adds an analytics component, listens for store purchases
 * and starts the store. A three-hat purchase goes to the current GameController, a remove-ads
 * purchase turns ads off in GameData, and OnDestroy drops the listener.
 */
using UnityEngine;
using Soomla.Store;

public class GlobalServices : MonoBehaviour {
	public static GoogleAnalyticsV4 googleAnalytics;

	void Awake () {
		DontDestroyOnLoad (this);
		googleAnalytics = gameObject.AddComponent<GoogleAnalyticsV4> ();
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		SoomlaStore.Initialize (new InAppAssets ());
	}

	void OnMarketPurchase (PurchasableVirtualItem item) {
		if (item.ItemId == InAppAssets.THREE_MAGIC_HATS) {
			GameController.sharedGameController.BuyMagicHat ();
		} else if (item.ItemId == InAppAssets.REMOVE_ADS_PRODUCT_ID) {
			GameData.getSharedGamedata ().isAdmobEnable = false;
		}
	}

	void OnDestroy () {
		StoreEvents.OnMarketPurchase -= OnMarketPurchase;
	}
}
