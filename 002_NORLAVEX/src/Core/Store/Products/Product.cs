/*
 * Pairs a product's fixed info and store price data with the receipt and transaction id set after
 * its latest purchase.
 */
namespace NORLAVEX.Core.Store.Products
{
    public sealed class Product : IProduct
    {
        public Product(IProductInfo info, IProductMetadata metadata)
        {
            Info = info;
            Metadata = metadata;
        }

        public IProductInfo Info { get; }

        public IProductMetadata Metadata { get; }

        public string Receipt { get; set; }

        public string TransactionId { get; set; }
    }
}
