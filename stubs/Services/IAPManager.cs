// Stand-in for the in-app purchase plugin (the app store's billing). No store is reached: every purchase is
// refused unpaid (printed, onPurchaseFAILED raised, nothing granted). Only a test's own call to
// completePaidPurchase pays, and only what was paid that way comes back from restorePurchases.
using System.Collections.Generic;
using UnityEngine;

public class IAPManager
{
	public const int BILLING_UNAVAILABLE = 3;	// the failure code of every refused purchase

	private static IAPManager instance;

	public static IAPManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new IAPManager();
			}
			return instance;
		}
	}

	public delegate void OnPurchaseFAILED(string item, int response);
	public OnPurchaseFAILED onPurchaseFAILED;

	private List<string> paidItems = new List<string>();	// paid since the store was opened (until deInit)

	//--------------------------------------------------------------

	// the store refuses: nothing is paid, nothing granted (an item a test paid answers "already owned")
	public void purchaseItem(string item)
	{
		bool owned = paidItems.Contains(item);
		Debug.Log("[store] purchase refused, " + (owned ? "already owned: " : "not paid: ") + item);
		if (onPurchaseFAILED != null)
		{
			onPurchaseFAILED(item, owned ? Constants.IAP_ALREADY_PURCHASED_ERROR_CODE : BILLING_UNAVAILABLE);
		}
	}

	// Only tests call this: the store reports the item as paid, as its purchase callback would.
	public void completePaidPurchase(string item)
	{
		if (!paidItems.Contains(item))
		{
			paidItems.Add(item);
		}
		Debug.Log("[store] purchase paid: " + item);
		if (Game.Instance != null)
		{
			Game.Instance.purchaseSucceeded(item);
		}
	}

	// gives back every paid item (none unless a test paid); false when there was none
	public bool restorePurchases()
	{
		Debug.Log("[store] restoring " + paidItems.Count + " paid purchase(s)");
		if (Game.Instance == null)
		{
			return false;
		}
		foreach (string item in paidItems.ToArray())
		{
			Game.Instance.purchaseSucceeded(item, true);
		}
		return paidItems.Count > 0;
	}

	// closes the store: listeners and paid items are dropped, the next Instance opens it anew
	public void deInit()
	{
		onPurchaseFAILED = null;
		instance = null;
	}
}
