// Stand-in for the Soomla store plug-in: the economy from IStoreAssets, and a market that answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {
	public interface IStoreAssets {
		int GetVersion();
		VirtualGood[] GetGoods();
	}

	public class PurchaseType {
	}

	public class MarketItem {
		public string ProductId;
		public double Price;
		public string MarketCurrencyCode = "USD";
		public MarketItem(string productId, double price) { ProductId = productId; Price = price; }
	}

	public class PurchaseWithMarket : PurchaseType {
		public MarketItem MarketItem;
		public PurchaseWithMarket(MarketItem marketItem) { MarketItem = marketItem; }
	}

	public class PurchasableVirtualItem {
		public string Name;
		public string Description;
		public string ItemId;
		public PurchaseType PurchaseType;
		public string ID { get { return ItemId; } }
	}

	public class VirtualGood : PurchasableVirtualItem {
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) {
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrency {
	}

	public class VirtualCurrencyPack {
	}

	public class VirtualCategory {
	}

	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
	}

	public static class StoreInfo {
		public static List<VirtualGood> Goods = new List<VirtualGood>();
	}

	public static class SoomlaStore {
		public static bool Initialized;

		public static void Initialize(IStoreAssets assets) {
			StoreInfo.Goods = new List<VirtualGood>(assets.GetGoods());
			Initialized = true;
			Debug.Log("Store initialized, version " + assets.GetVersion() + ", goods: " + string.Join(", ", StoreInfo.Goods.ConvertAll(good => good.ItemId)));
			StoreEvents.OnSoomlaStoreInitialized();
		}

		public static void RestoreTransactions() {
			Debug.Log("Store restored no transactions");
			StoreEvents.OnRestoreTransactionsFinished(true);
		}
	}

	public static class StoreInventory {
		/// <summary>Nothing is ever paid here, so every balance is 0.</summary>
		public static int GetItemBalance(string itemId) {
			return 0;
		}

		public static void BuyItem(string itemId) {
			Debug.Log("Store asked to buy " + itemId + ": unpaid, no purchase completed");
		}
	}
}
