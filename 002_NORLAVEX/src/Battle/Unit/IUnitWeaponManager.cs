/*
 * Weapon manager that adds methods named after IWeaponManager's empty-magazine, empty-ammo,
 * reload, slot-switch and aim events, so its owner can trigger them. It also adds a Shoot method
 * that takes an aim controller.
 */
using NORLAVEX.Battle.Targeting.Aiming;
using NORLAVEX.Battle.Weapon;

namespace NORLAVEX.Battle.Unit
{
    public interface IUnitWeaponManager : IWeaponManager
    {
        void InvokeEmptyMagazineShootEvent(IWeaponModel weaponModel);

        void InvokeEmptyAmmoShootEvent(IWeaponModel weaponModel);

        void InvokeWeaponReloadBeginEvent();

        void InvokeWeaponReloadFinishEvent(int ammo);

        void InvokeWeaponReloadCancelEvent();

        void InvokeWeaponSlotSwitchEvent(int index);

        void InvokeAimActivateEvent(IWeaponController weaponController);

        void InvokeAimDeactivateEvent(IWeaponController weaponController, bool cancel);

        void Shoot(IAimController aimController);
    }
}
