/*
 * Localized price as a number and as a string, plus an ISO currency code.
 */
namespace NORLAVEX.Core.Store.Products
{
    public interface IProductMetadata
    {
        float LocalizedPrice { get; }

        string LocalizedPriceString { get; }

        string IsoCurrencyCode { get; }
    }
}
