/*
 * Bundle tags; None is 0, the default of an unset field.
 */
namespace Design.Model.Enums
{
    public enum MarketBundleTag
    {
        None,

        BestPrice,

        BestSeller,

        Discount
    }
}
