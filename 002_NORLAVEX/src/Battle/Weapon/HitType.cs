/*
 * Four hit grades, from None through Scratch and Standard to Critical.
 */
namespace NORLAVEX.Battle.Weapon
{
    public enum HitType
    {
        None,
        Scratch,
        Standard,
        Critical
    }
}
