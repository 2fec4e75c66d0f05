// Stand-in for the billing plug-in (IAPPlugin, namespace IAB): no store here, so it answers unpaid.
// Nothing is owned, and a purchase or a restore completes nothing; each call only logs.
using UnityEngine;

public static class IAPPlugin
{
	static void Ask(string call) { Debug.Log("IAPPlugin." + call + ": " + IAB.Billing.Unpaid); }

	public static void QueryInventory() { Ask("QueryInventory()"); }
	public static void BuyProduct(string skuId) { Ask("BuyProduct(" + skuId + ")"); }
	public static void RestorePurchases() { Ask("RestorePurchases()"); }
	public static void setDebuggingEnabled(bool isEnabled) { Ask("setDebuggingEnabled(" + isEnabled + ")"); }
}

namespace IAB
{
	// The billing plug-in's namespace, which the menus import.
	public static class Billing
	{
		public const string Unpaid = "unpaid, nothing owned";
	}
}
