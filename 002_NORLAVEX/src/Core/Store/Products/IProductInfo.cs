/*
 * Product identity: a string id and a ProductType.
 */
namespace NORLAVEX.Core.Store.Products
{
    public interface IProductInfo
    {
        string Id { get; }

        ProductType Type { get; }
    }
}
