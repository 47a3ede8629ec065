using UnityEngine;

/// <summary>
/// The menu's remove-ads button: buys its SKU and removes the ads once it is paid.
/// </summary>
public class RemoveAdsPurchase : MonoBehaviour, IGSSInAppPurchases {
	public string SKU;

	public void BuyRemoveAds()
	{
		PELDERIXInAppPurchases.PurchaseItem (SKU, this);
	}

	public void PurchaseSuccessful(string sku)
	{
		print ("Purchase successful: " + sku);
		ConsoliPELDERIXUtills.removeAds ();
	}

	public void PurchaseFailed(string sku)
	{
		print ("Purchase failed: " + sku);
	}
}
