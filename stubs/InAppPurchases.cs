// Stand-in for the in-app billing package, which no registry serves: the store answers unpaid,
// so a purchase comes back canceled and a restore finds nothing.
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string Id);
	void PurchaseCanceled(string Id);
}

public class PELDERIXInAppPurchases : MonoBehaviour
{
	[System.Serializable]
	public class SKU
	{
		public string ID;
	}

	public SKU[] SKUS;

	public static void PurchaseItem(string id, IGSSInAppPurchases listener)
	{
		Debug.Log ("Store: " + id + " not paid");
		listener.PurchaseCanceled (id);
	}

	public static void restorePurchases(IGSSInAppPurchases listener)
	{
		Debug.Log ("Store: nothing to restore");
		listener.PurchaseCanceled ("");
	}
}
