/*
 * Muzzle effects for ranged weapons. PlayShoot moves the fire and smoke particles to BarrelEnd,
 * plays fire and sets a busy flag. Update then waits until the model's ShootTimer reaches 30% of
 * TimeBetweenShoot, clears the flag and plays smoke. For example, with a 1 s interval the smoke
 * starts 0.3 s after the shot. Further PlayShoot calls are ignored until then.
 */
using NORLAVEX.Battle.Weapon.Domain;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon.Range.View
{
   public abstract class RangedWeaponView<T> : WeaponView<T>, IRangedWeaponView where T : class, IRangedWeaponModel
   {
      [SerializeField] 
      private ParticleSystem _fireParticleSystem;
      
      [SerializeField]
      private ParticleSystem _smokeParticleSystem;
      
      private const float EffectsDisplayTime = 0.3f;
      
      private bool _animatorPlay;
      
      public virtual void PlayShoot()
      {
         // While the previous shot's smoke is still pending, a new request plays no fire.
         if (_animatorPlay)
         {
            return;
         }
        
         PlayShootParticle();
         _animatorPlay = true;
      }

      public void InitFireParticle(ParticleSystem fireParticle, ParticleSystem smokeParticle)
      {
         _fireParticleSystem = fireParticle;
         _smokeParticleSystem = smokeParticle;
         // Parenting to this view makes the particles follow the weapon as it moves.
         _fireParticleSystem.transform.parent = transform;
         _smokeParticleSystem.transform.parent = transform;
      }
      
      protected void PlayShootParticle()
      {
         // Without a BarrelEnd, the particles play at wherever they currently are.
         if (BarrelEnd != null)
         {
            _fireParticleSystem.transform.position = BarrelEnd.transform.position;
            _smokeParticleSystem.transform.position = BarrelEnd.transform.position;
         }
      
         _fireParticleSystem.Play();
      }
      
      private void Update()
      {
         // ShootTimer is reset to 0 when a shot fires, so this is time since the shot; with the
         // single-shot 0.25 s interval the threshold is 0.075 s.
         if (_animatorPlay && Model.ShootTimer >= Model.TimeBetweenShoot * EffectsDisplayTime)
         {
            DisableEffects();
                
            _smokeParticleSystem.Play();
         }
      }
      
      private void DisableEffects()
      {
         _animatorPlay = false;
      }
   }
}
