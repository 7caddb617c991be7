// Stand-in for the Soomla store (billing): the items of the store's assets, and a market that answers unpaid;
// only a test's own call to SoomlaStore.MarketAnswersPaid makes it answer paid.
using System;
using System.Linq;
using UnityEngine;

namespace Soomla.Store {
	public interface IStoreAssets {
		int GetVersion ();
		VirtualCurrency[] GetCurrencies ();
		VirtualGood[] GetGoods ();
		VirtualCurrencyPack[] GetCurrencyPacks ();
		VirtualCategory[] GetCategories ();
	}

	public class VirtualItem {
		public string Name;
		public string Description;
		public string ItemId;

		public VirtualItem (string name, string description, string itemId) {
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency (string name, string description, string itemId) : base (name, description, itemId) {
		}
	}

	public class VirtualCategory {
	}

	public class PurchaseWithMarket {
		public string ProductId;
		public double Price;

		public PurchaseWithMarket (string productId, double price) {
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchasableVirtualItem : VirtualItem {
		public PurchaseWithMarket PurchaseType;

		public PurchasableVirtualItem (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId) {
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack (string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType) {
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualGood : PurchasableVirtualItem {
		public VirtualGood (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType) {
		}
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG (string name, string description, string itemId, PurchaseWithMarket purchaseType) : base (name, description, itemId, purchaseType) {
		}
	}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem> OnMarketPurchase = delegate { };
	}

	public static class SoomlaStore {
		internal static IStoreAssets assets;
		internal static bool paid;

		public static void Initialize (IStoreAssets storeAssets) {
			assets = storeAssets;
		}

		public static void MarketAnswersPaid (bool answer) {
			paid = answer;
		}
	}

	public static class StoreInventory {
		public static void BuyItem (string itemId) {
			// Decides from the paid flag alone and raises OnMarketPurchase at once, while the
			// Soomla store hands the purchase to the market and raises it only when the market
			// reports it.
			PurchasableVirtualItem item = SoomlaStore.assets.GetGoods ().Concat<PurchasableVirtualItem> (SoomlaStore.assets.GetCurrencyPacks ()).First (i => i.ItemId == itemId);
			Debug.Log ("Market: " + item.PurchaseType.ProductId + " " + (SoomlaStore.paid ? "paid" : "not paid"));
			if (SoomlaStore.paid) {
				StoreEvents.OnMarketPurchase (item);
			}
		}
	}
}
