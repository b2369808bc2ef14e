/*
 * Names of the three in-app purchase notifications: products received, products not received, and
 * transaction finished.
 */
namespace Selbetra.Platform
{
    public static class PlatformConstants
    {
        public const string DidReceiveProductsNotification = "com.drariria.selbetra.iap.received";
        public const string DidFailToReceiveProductsNotification = "com.drariria.selbetra.iap.notreceived";
        public const string DidFinishTransactionNotification = "com.drariria.selbetra.iap.transaction";
    }
}
