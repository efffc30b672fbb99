/*
 * Base for pooled projectile MonoBehaviours. Shoot caches damage and the weapon's shoot data, and
 * clears any pending removal left from an earlier use. DestroyBullet plays the impact sound and
 * starts a 0.5 s countdown in FixedUpdate. When it runs out, RemoveObject deactivates the object
 * and calls the subclass's OnRemoveObject. Damage goes through the destroyable manager set by
 * ApplyDestroyableManager, which has to be set before DealDamage runs.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Weapon.Projectile.Domain;
using NORLAVEX.Core;
using NORLAVEX.Pool;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon.Projectile
{
    /// <summary>
    /// The self-referencing constraint lets PoolItems&lt;T&gt; hold the concrete bullet type.
    /// </summary>
    public abstract class ProjectileBehaviour<T> : MonoBehaviour, IItemPool<T>, IProjectileBehaviour
        where T : Component, IItemPool<T>
    {
        /// <summary>
        /// Filled in Awake from the "Skirting" and "Player" layers.
        /// </summary>
        protected LayerMask PlayerAndSkritingMask { get; private set; }
        public PoolItems<T> Pool { get; set; }
        public int WeaponRuntimeId { get; set; }
        protected float Damage { get; private set; }
        protected WeaponShootData WeaponShootData { get; private set; }
        
        /// <summary>
        /// Reads through WeaponShootData, so it only has a value after Shoot has stored data.
        /// </summary>
        protected IDestroyableController WeaponHolder => WeaponShootData.WeaponHolder;

        private IDestroyableManager _destroyableManager;

        public void ApplyDestroyableManager(IDestroyableManager destroyableManager)
        {
            _destroyableManager = destroyableManager;
        }
        
        public void Init()
        {
            OnInit();
        }

        public void RemoveObject()
        {
            gameObject.SetActive(false);
            OnRemoveObject();
        }

        public void UpdateBehaviour(float deltaTime)
        {
            
        }

        protected abstract void OnInit();
        protected abstract void OnRemoveObject();

        protected virtual void OnAwake()
        {
            
        }

        protected virtual void OnFixedUpdate()
        {
            
        }

        protected virtual void OnDestroyBullet()
        {
            
        }

        protected virtual void Shoot(ProjectileData data)
        {
            // Null data is logged and ignored, and the previous damage and shoot data stay in
            // place.
            if (data == null)
            {
                Debug.LogError("Projectile data is null. ");
                return;
            }
            
            Damage = data.Damage;
            WeaponShootData = data.Data;
            // A reused pooled bullet could still carry the flag from its last impact; clearing it
            // stops the new flight from being removed by that old countdown.
            _playDestroyParticle = false;
        }
        
        protected void DealDamage(Transform target, float damage, float damageFactor = 0)
        {
            // Passes the stored shoot data, this weapon's runtime id, the hit transform and the
            // damage factor to the manager.
            _destroyableManager.DealDamage(WeaponShootData, WeaponRuntimeId, target, damageFactor);
        }

        protected void PlayImpactSound()
        {
            // A bullet without an AudioSource stays silent on impact.
            if(_impactAudioSource == null)
            {
                return;
            }

            _impactAudioSource.Play();
        }

        protected void DestroyBullet()
        {
            PlayImpactSound();
        
            // Restarting the timer at 0 gives the impact effect the full 0.5 s. With a 0.02 s
            // fixed step, that is 25 fixed steps.
            _playDestroyParticleTime = 0f;
            _playDestroyParticle = true;
            
            OnDestroyBullet();
        }

        private UnityEngine.AudioSource _impactAudioSource;
        private float _playDestroyParticleTime;
        private bool _playDestroyParticle;
        private const float WaitParticlePlayTime = 0.5F;
        
        
        private void Awake()
        {
            PlayerAndSkritingMask = LayerMask.GetMask("Skirting", "Player");
            if (_impactAudioSource == null)
            {
                // Keeps an already-assigned source and otherwise looks for one on the same
                // GameObject.
                _impactAudioSource = GetComponent<AudioSource>();
            }

            OnAwake();
        }

        private void FixedUpdate()
        {
           
            // The subclass hook runs before the removal countdown in each fixed step.
            OnFixedUpdate();

            if (_playDestroyParticle)
            {
                _playDestroyParticleTime += Time.fixedDeltaTime;
                if (_playDestroyParticleTime >= WaitParticlePlayTime)
                {
                    // RemoveObject deactivates the object, so FixedUpdate stops running until the
                    // bullet is activated again.
                    RemoveObject();
                    _playDestroyParticle = false;
                }
            }
        }
    }
}
