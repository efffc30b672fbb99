/*
 * Lists five target selector kinds; None is first, so it is the enum's default zero value.
 */
namespace NORLAVEX.Battle.Targeting.TargetSelection.Selectors
{
    public enum TargetSelectorType
    {
        None,
        Auto,
        Manual,
        BulletHit,
        Helper
    }
}
