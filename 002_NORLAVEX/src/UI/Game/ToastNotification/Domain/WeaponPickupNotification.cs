using Design.Model.Entity;

namespace NORLAVEX.UI.Game.ToastNotification.Domain
{
    /// <summary>
    /// Pickup toast for a weapon, with the icon taken from the weapon icon folder and an arrow
    /// comparing it with the dropped weapon.
    /// </summary>
    public sealed class WeaponPickupNotification : PickupNotification
    {
        public WeaponPickupNotification(Weapon weapon, string assetName, CompareType compareType)
            : base(weapon, "UI/IconsContent/IconsWeapon/" + assetName, compareType)
        {
        }
    }
}
