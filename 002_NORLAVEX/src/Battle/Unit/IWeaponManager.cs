/*
 * Event set for a unit's weapons. Shots carry WeaponShootData, empty shots carry the weapon model,
 * slot switches carry an index, aim events carry the controller, and reload finish carries an int.
 */
using System;
using NORLAVEX.Battle.Weapon;

namespace NORLAVEX.Battle.Unit
{
	public interface IWeaponManager
	{
		event Action<WeaponShootData> WeaponShootEvent;

		event Action<IWeaponModel> EmptyMagazineShootEvent;

		event Action<IWeaponModel> EmptyAmmoShootEvent;

		event Action<int> WeaponSlotSwitchEvent;

		event Action NoTargetEvent;

		event Action<IWeaponController> AimActivateEvent;

		event Action<IWeaponController, bool> AimDeactivateEvent;

		event Action ReloadWeaponBeginEvent;

		event Action ReloadWeaponCancelEvent;

		event Action<int> ReloadWeaponFinishEvent;
	}
}
