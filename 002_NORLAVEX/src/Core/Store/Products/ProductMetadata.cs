/*
 * Immutable store price data: the localized amount, its ready-formatted display text and the ISO
 * 4217 currency code, all as the store reported them.
 */
namespace NORLAVEX.Core.Store.Products
{
    public sealed class ProductMetadata : IProductMetadata
    {
        public ProductMetadata(float localizedPrice, string localizedPriceString, string isoCurrencyCode)
        {
            LocalizedPrice = localizedPrice;
            LocalizedPriceString = localizedPriceString;
            IsoCurrencyCode = isoCurrencyCode;
        }

        public float LocalizedPrice { get; }

        public string LocalizedPriceString { get; }

        public string IsoCurrencyCode { get; }
    }
}
