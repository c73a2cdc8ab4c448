// Stand-in for the GSSAndroidInApp billing plug-in (namespace GSSAndroidInApp). No store is reached
// and nothing is ever paid: a purchase is logged and the listener is never told of a purchase.
using UnityEngine;

namespace GSSAndroidInApp
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string id);
        void RestoreSuccessful();
        void transactionSuccessfulEvent(string restoreID);
    }

    public static class AndroidInAppPurchases
    {
        public static void PurchaseItem(string productId, IinAppPurchaseEvents listener) => Debug.Log("Billing: " + productId + " not paid");
    }
}
