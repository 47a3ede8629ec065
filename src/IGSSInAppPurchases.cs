/// <summary>
/// The caller handed to PELDERIXInAppPurchases.PurchaseItem hears the result here.
/// </summary>
public interface IGSSInAppPurchases {
	void PurchaseSuccessful(string sku);
	void PurchaseFailed(string sku);
}
