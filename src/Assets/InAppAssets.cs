/*
 * Declares the store catalog for Soomla: one gem currency, a three-hat currency pack and a
 * lifetime remove-ads good, each returned through the IStoreAssets getters.
 */
using Soomla.Store;
public class InAppAssets : IStoreAssets{
        //Virtual Currency
	public const string TYCOON_CURRENCY_ITEM_ID = "currency_gems";
	public new static VirtualCurrency GEM_CURRENCY = new VirtualCurrency ("Gem", string.Empty, "currency_gems");

	 
	public static string REMOVE_ADS_PRODUCT_ID = "1212.removead";
	public static string THREE_MAGIC_HATS = "1212.3_magic_hats";

	/// <summary>
	/// Buying this pack through the market grants 3 units of the currency with id currency_gems,
	/// the same id GEM_CURRENCY uses.
	/// </summary>
	public static VirtualCurrencyPack THREE_MAGIC_HATS_PACK = new VirtualCurrencyPack(
		"3 Magic Hats",                                   // name
		"3 Magic Hats",                                             // description
		THREE_MAGIC_HATS,                                      // item id
		3,                                                    // number of currencies in the pack
		TYCOON_CURRENCY_ITEM_ID,                   // the currency associated with this pack
		new PurchaseWithMarket(THREE_MAGIC_HATS, 0.99));
	
    	/// <summary>
    	/// A lifetime good stays owned once bought, and its item id is also used as the market
    	/// product id.
    	/// </summary>
    	public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
		"Remove All Ads",    					  	// name
		"Remove All Ads!", 		  					// description
		REMOVE_ADS_PRODUCT_ID,          			// item id
		new PurchaseWithMarket (REMOVE_ADS_PRODUCT_ID, 1.99));


	public int GetVersion() {
		return 0;
	}

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{GEM_CURRENCY};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] {NO_ADS_LTVG};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] {THREE_MAGIC_HATS_PACK};
	}

	/// <summary>
	/// No categories are declared, so an empty array is returned.
	/// </summary>
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
}
