/*
 * Immutable product id and purchase type, as registered with the store and read back from it.
 */
namespace NORLAVEX.Core.Store.Products
{
    public sealed class ProductInfo : IProductInfo
    {
        public ProductInfo(string id, ProductType type)
        {
            Id = id;
            Type = type;
        }

        public string Id { get; }

        public ProductType Type { get; }
    }
}
