/*
 * Purchase service with the same initialise, buy and complete calls as IPurchaseController, but
 * without restore, lookup or the Initialized flag.
 */
using NORLAVEX.Core.Store.Products;
using System.Collections.Generic;

namespace NORLAVEX.Core.Store
{
    public interface IPurchaseService
    {
        void Initialize(IList<IProductInfo> products, IPurchaseServiceListener listener);

        void Buy(string productId, IPurchaseListener listener);

        void Buy(IProduct product, IPurchaseListener listener);

        void Complete(string productId);

        void Complete(IProduct product);
    }
}
