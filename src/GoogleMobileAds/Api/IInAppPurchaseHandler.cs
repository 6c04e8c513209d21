/*
 * Handler contract: receive finished purchase results, validate a SKU, expose an Android key.
 */
namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);

        string AndroidPublicKey { get; }
    }
}
