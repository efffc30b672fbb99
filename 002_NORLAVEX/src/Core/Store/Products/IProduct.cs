/*
 * Store product with read-only info and metadata and a settable receipt and transaction id.
 */
namespace NORLAVEX.Core.Store.Products
{
    public interface IProduct
    {
        IProductInfo Info { get; }

        IProductMetadata Metadata { get; }

        string Receipt { get; set; }

        string TransactionId { get; set; }
    }
}
