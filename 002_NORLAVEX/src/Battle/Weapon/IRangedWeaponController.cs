/*
 * Ranged weapon controller that adds spread, an empty-magazine check and reload control.
 */
using System;
using NORLAVEX.Battle.Targeting;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon
{
	public interface IRangedWeaponController : IWeaponController, IWeapon, IDisposable
	{
        Vector3 GetSpread(Vector3 targetPoint, Vector3 axis);

        bool IsMagazineEmpty { get; }

		/// <summary>
		/// Reports finish, cancel and charged ammo through three callbacks and returns a bool.
		/// </summary>
		bool Reload(Action finishCallback, Action cancelCallback, Action<int> chargedAmmoCallback);

		void AbortReload();
	}
}
