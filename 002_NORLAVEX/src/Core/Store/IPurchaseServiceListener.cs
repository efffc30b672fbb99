/*
 * Initialisation result: a list of products on success, or a failure reason string.
 */
using System.Collections.Generic;
using NORLAVEX.Core.Store.Products;

namespace NORLAVEX.Core.Store
{
    public interface IPurchaseServiceListener
    {
        void Initialized(List<IProduct> products);

        void InitializationFailed(string reason);
    }
}
