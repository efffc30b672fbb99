/*
 * Animation kinds by order, None at 0 through Binoculars at 4.
 */
namespace Design.Model.Enums
{
    public enum WeaponAnimationType
    {
        None,

        TwoHandedMelee,

        OneHandedRange,

        TwoHandedRange,

        Binoculars
    }
}
