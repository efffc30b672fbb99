/*
 * Ranged weapon view that adds PlayShoot and setup of the fire and smoke particle systems.
 */
using System;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon.Range.View
{
	public interface IRangedWeaponView : IWeaponView
	{
		void PlayShoot();

		void InitFireParticle(ParticleSystem fireParticle, ParticleSystem smokeParticle);
	}
}
