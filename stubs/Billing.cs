// Stand-in for in-app billing through Ultimate Mobile and Android Native (UM_InAppPurchaseManager,
// AndroidInAppPurchaseManager): no store. It answers unpaid; only a test's own MarkPaid lets a purchase go through.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_InAppProduct
{
	public string id;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager
{
	public static UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();

	HashSet<string> paid = new HashSet<string>();
	HashSet<string> owned = new HashSet<string>();

	public bool IsConnected { get; private set; }

	public event Action<UM_PurchaseResult> OnPurchaseFinished;
	public event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;

	static UM_InAppPurchaseManager()
	{
		Application.quitting += delegate { Client = new UM_InAppPurchaseManager(); };
	}

	public void Connect()
	{
		// Here Connect succeeds at once and raises OnBillingConnectFinishedAction before
		// returning; a real Google Play billing connection reports back later.
		IsConnected = true;
		OnBillingConnectFinishedAction?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
	}

	public void Purchase(string productId)
	{
		bool success = paid.Contains(productId);
		if (success)
			owned.Add(productId);
		OnPurchaseFinished?.Invoke(new UM_PurchaseResult { isSuccess = success, product = new UM_InAppProduct { id = productId } });
	}

	public bool IsProductPurchased(string productId)
	{
		return owned.Contains(productId);
	}

	// For tests only: the store takes the payment for this product.
	public void MarkPaid(string productId)
	{
		paid.Add(productId);
	}
}

public class AndroidProductDetails
{
	public string LocalizedPrice;
}

public class AndroidInventory
{
	// The stand-in store's products.
	Dictionary<string, AndroidProductDetails> products = new Dictionary<string, AndroidProductDetails>
	{
		{ "REMOVE_ADS", new AndroidProductDetails { LocalizedPrice = "$1.99" } },
		{ "COINS_1000", new AndroidProductDetails { LocalizedPrice = "$0.99" } }
	};

	public AndroidProductDetails GetProductDetails(string productId)
	{
		return products.TryGetValue(productId, out AndroidProductDetails details) ? details : null;
	}
}

public class AndroidInAppPurchaseManager
{
	public static AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

	public AndroidInventory Inventory = new AndroidInventory();
}
