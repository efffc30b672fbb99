/*
 * Callbacks for a purchase: started, completed, and cancelled or unavailable with a reason string.
 */
using NORLAVEX.Core.Store.Products;

namespace NORLAVEX.Core.Store
{
    public interface IPurchaseListener
    {
        void PurchaseStarted(IProduct product);

        void PurchaseCompleted(IProduct product);

        void PurchaseCancelled(IProduct product, string reason);

        void PurchaseUnavailable(IProduct product, string reason);
    }
}
