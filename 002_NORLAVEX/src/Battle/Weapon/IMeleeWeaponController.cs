/*
 * Melee weapon controller that adds a read-only distance and angle.
 */
using NORLAVEX.Battle.Targeting;
using System;

namespace NORLAVEX.Battle.Weapon
{
	public interface IMeleeWeaponController : IWeaponController, IWeapon, IDisposable
	{
		float Distance { get; }

		float Angle { get; }
	}
}
