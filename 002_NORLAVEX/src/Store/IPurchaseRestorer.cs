/*
 * Restores purchases and reports back through a listener's restored callback or its failed
 * callback.
 */
namespace NORLAVEX.Store
{
    public interface IPurchaseRestorer
    {
        void RestorePurchases(IRestorePurchaseListener listener);
    }

    public interface IRestorePurchaseListener
    {
        void PurchaseRestored();
        void RestorePurchaseFailed();
    }
}
