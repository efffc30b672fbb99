/*
 * Melee weapon view that has one action: PlayShoot plays the particle system assigned in the
 * inspector.
 */
using NORLAVEX.Battle.Weapon.Melee.Model;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon.Melee.View
{
    public sealed class MeleeWeaponView : WeaponView<MeleeWeaponModel>, IMeleeWeaponView
    {
        [SerializeField]
        private ParticleSystem _particles;

        public void PlayShoot()
        {
            _particles.Play();
        }
    }
}
