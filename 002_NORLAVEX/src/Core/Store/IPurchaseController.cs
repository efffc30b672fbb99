/*
 * Purchase controller that is initialised with product infos and a service listener and reports
 * Initialized. It buys, completes and looks up products by id or by product object, and it can
 * restore purchases.
 */
using NORLAVEX.Core.Store.Products;
using System.Collections.Generic;

namespace NORLAVEX.Core.Store
{
    public interface IPurchaseController
    {
        bool Initialized { get; }

        void Initialize(IList<IProductInfo> products, IPurchaseServiceListener listener);

        void RestorePurchases();

        void Buy(string productId, IPurchaseListener listener);

        void Buy(IProduct product, IPurchaseListener listener);

        void Complete(string productId);

        void Complete(IProduct product);

        IProduct GetProduct(string productId);
    }
}
