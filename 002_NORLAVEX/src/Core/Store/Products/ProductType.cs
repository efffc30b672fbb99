/*
 * Three product kinds. Consumable is first, so it is the default value.
 */
namespace NORLAVEX.Core.Store.Products
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }
}
