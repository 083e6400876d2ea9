// Stand-in for OnePF OpenIAB billing: initialises, owns nothing, and every purchase comes back unpaid;
// only a test may make the next purchase succeed (OpenIAB.SetNextPurchasePaidForTest). Events come on the next frame.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_SKIP }
	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public int checkInventoryTimeoutMs;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public static class OpenIAB_Android { public const string STORE_GOOGLE = "com.google.play"; }
	public static class OpenIAB_iOS { public const string STORE = "appstore"; }

	public class Purchase
	{
		public string OrderId { get; internal set; }
		public string PackageName { get; internal set; }
		public string Sku { get; internal set; }
		public long PurchaseTime { get; internal set; }
		public int PurchaseState { get; internal set; }
		public string DeveloperPayload { get; internal set; }
		public string Token { get; internal set; }
	}

	public class Inventory
	{
		public List<Purchase> GetAllPurchases() { return new List<Purchase>(); }
		public bool HasPurchase(string sku) { return false; }
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;
		public static event Action restoreSucceededEvent;
		public static event Action<string> restoreFailedEvent;

		internal static void BillingSupported() { NextFrame.Run(() => { if (billingSupportedEvent != null) billingSupportedEvent(); }); }
		internal static void InventoryQueried(Inventory inv) { NextFrame.Run(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(inv); }); }
		internal static void Purchased(Purchase p) { NextFrame.Run(() => { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }); }
		internal static void PurchaseFailed(int code, string msg) { NextFrame.Run(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(code, msg); }); }
		internal static void Consumed(Purchase p) { NextFrame.Run(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }); }
		internal static void ConsumeFailed(string msg) { NextFrame.Run(() => { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(msg); }); }
		internal static void Restored() { NextFrame.Run(() => { if (restoreSucceededEvent != null) restoreSucceededEvent(); }); }
	}

	public static class OpenIAB
	{
		static readonly HashSet<string> unconsumed = new HashSet<string>();
		static bool nextPaid;
		static int orders;

		// For tests only: the next purchaseProduct is paid and succeeds.
		public static void SetNextPurchasePaidForTest() { nextPaid = true; }

		// The store's own product ids matter only to a real store.
		public static void mapSku(string sku, string storeName, string storeSku) { }
		/// <summary>
		/// The options are ignored and billing is always reported as supported, whereas the real
		/// init uses them to find a store and can raise billingNotSupportedEvent instead.
		/// </summary>
		public static void init(Options options) { OpenIABEventManager.BillingSupported(); }
		public static void queryInventory() { OpenIABEventManager.InventoryQueried(new Inventory()); }
		/// <summary>
		/// The sku list is ignored here, whereas the real call also fetches details for those
		/// products from the store.
		/// </summary>
		public static void queryInventory(string[] skus) { OpenIABEventManager.InventoryQueried(new Inventory()); }
		public static void restoreTransactions() { OpenIABEventManager.Restored(); }

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (!nextPaid) { OpenIABEventManager.PurchaseFailed(6, "Not paid: the billing stand-in takes no payment"); return; }
			nextPaid = false;
			orders++;
			var p = new Purchase {
				OrderId = "STANDIN." + orders, PackageName = "standin.app", Sku = sku,
				PurchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), PurchaseState = 0, DeveloperPayload = developerPayload,
				Token = "standin-token-" + orders + "-" + Guid.NewGuid().ToString("N")
			};
			unconsumed.Add(p.Token);
			OpenIABEventManager.Purchased(p);
		}

		// A purchase is consumed once; consuming it again fails.
		public static void consumeProduct(Purchase purchase)
		{
			if (purchase != null && unconsumed.Remove(purchase.Token)) OpenIABEventManager.Consumed(purchase);
			else OpenIABEventManager.ConsumeFailed("Item not owned");
		}
	}
}
