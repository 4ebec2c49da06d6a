// Stand-in for the Google in-app billing plug-in (GoogleIAB, GooglePurchase).
// A purchase is requested and printed; it succeeds only if a test's own code has set GoogleIAB.paid.
using System;
using UnityEngine;

public class GooglePurchase
{
	public string productId { get; private set; }
	public GooglePurchase(string sku) { productId = sku; }
}

public static class GoogleIAB
{
	// Only a test's own code may set this (and reset it, with the event); nothing in the game,
	// the host or a setting sets it. Default: unpaid.
	public static bool paid;
	public static event Action<GooglePurchase> purchaseSucceeded;

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB: purchase requested " + sku);
		if (!paid)
		{
			Debug.Log("GoogleIAB: purchase not paid " + sku);
			return;
		}
		if (purchaseSucceeded != null) purchaseSucceeded(new GooglePurchase(sku));
	}
}
