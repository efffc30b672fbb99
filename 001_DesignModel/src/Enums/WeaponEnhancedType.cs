/*
 * Enhancement kinds with explicit values 0 to 3; None is 0, an unset field's default.
 */
namespace Design.Model.Enums
{
    public enum WeaponEnhancedType
    {
        None              = 0,

        Damage            = 1,

        Accuracy          = 2,

        Range             = 3
    }
}
