// Stand-ins for the store plugins (Google Play in-app billing: GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo; Amazon in-app purchasing: AmazonIAP, AmazonIAPManager, AmazonItem,
// AmazonReceipt). Billing services are not rebuilt. The stand-in answers on a later frame, as a store
// does, and always unpaid: no purchases in the inventory, and a purchase fails. Only a test's own call
// to StoreTesting.AnswerPaid makes it answer paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StoreTesting
{
	internal static bool paid;
	internal const string Price = "$1.99";
	// For tests only: from now on the stores answer as if the game had been bought.
	public static void AnswerPaid(bool value) { paid = value; }
	// For tests only: unpaid again, with no listeners left from an earlier scene.
	public static void Reset()
	{
		paid = false;
		GoogleIABManager.Reset();
		AmazonIAPManager.Reset();
	}
}

// Runs the stores' answers on the next frame, as the plugins' native side does.
public class StoreAnswers : MonoBehaviour
{
	static StoreAnswers instance;
	readonly List<Action> queue = new List<Action>();
	internal static void Later(Action answer)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("StoreAnswers");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<StoreAnswers>();
		}
		instance.queue.Add(answer);
	}
	public void Update()
	{
		List<Action> now = new List<Action>(queue);
		queue.Clear();
		foreach (Action a in now) a();
	}
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }
	public string productId;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
	public string productId, price;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	internal static void Reset() { billingSupportedEvent = null; billingNotSupportedEvent = null; queryInventorySucceededEvent = null; queryInventoryFailedEvent = null; purchaseSucceededEvent = null; purchaseFailedEvent = null; }
	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void Inventory(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void Purchased(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
	internal static void PurchaseFailed(string e) { if (purchaseFailedEvent != null) purchaseFailedEvent(e); }
}

public static class GoogleIAB
{
	public static void init(string publicKey) { StoreAnswers.Later(GoogleIABManager.BillingSupported); }

	public static void queryInventory(string[] skus)
	{
		StoreAnswers.Later(() =>
		{
			List<GooglePurchase> owned = new List<GooglePurchase>();
			List<GoogleSkuInfo> info = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
			{
				info.Add(new GoogleSkuInfo { productId = sku, price = StoreTesting.Price });
				if (StoreTesting.paid) owned.Add(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
			}
			GoogleIABManager.Inventory(owned, info);
		});
	}

	public static void purchaseProduct(string sku)
	{
		StoreAnswers.Later(() =>
		{
			if (StoreTesting.paid) GoogleIABManager.Purchased(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
			else GoogleIABManager.PurchaseFailed("The purchase was not paid.");
		});
	}
}

public class AmazonItem
{
	public string sku, price;
}

public class AmazonReceipt
{
	public string sku;
	public override string ToString() { return "AmazonReceipt: " + sku; }
}

public static class AmazonIAPManager
{
	static Action<bool> sdkAvailable;
	public static event Action itemDataRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action purchaseUpdatesRequestFailedEvent;
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event Action<string> onGetUserIdResponseEvent;
	// The SDK says it is there, on a later frame, to whoever listens.
	public static event Action<bool> onSdkAvailableEvent
	{
		add { sdkAvailable += value; StoreAnswers.Later(() => { if (sdkAvailable != null) sdkAvailable(false); }); }
		remove { sdkAvailable -= value; }
	}
	internal static void Reset() { sdkAvailable = null; itemDataRequestFailedEvent = null; itemDataRequestFinishedEvent = null; purchaseFailedEvent = null; purchaseSuccessfulEvent = null; purchaseUpdatesRequestFailedEvent = null; purchaseUpdatesRequestSuccessfulEvent = null; onGetUserIdResponseEvent = null; }
	internal static void ItemData(List<string> u, List<AmazonItem> a) { if (itemDataRequestFinishedEvent != null) itemDataRequestFinishedEvent(u, a); }
	internal static void Purchased(AmazonReceipt r) { if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(r); }
	internal static void PurchaseFailed(string e) { if (purchaseFailedEvent != null) purchaseFailedEvent(e); }
}

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] skus)
	{
		StoreAnswers.Later(() =>
		{
			List<AmazonItem> items = new List<AmazonItem>();
			foreach (string sku in skus) items.Add(new AmazonItem { sku = sku, price = StoreTesting.Price });
			AmazonIAPManager.ItemData(new List<string>(), items);
		});
	}

	public static void initiatePurchaseRequest(string sku)
	{
		StoreAnswers.Later(() =>
		{
			if (StoreTesting.paid) AmazonIAPManager.Purchased(new AmazonReceipt { sku = sku });
			else AmazonIAPManager.PurchaseFailed("The purchase was not paid.");
		});
	}
}
