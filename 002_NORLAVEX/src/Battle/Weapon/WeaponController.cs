/*
 * Generic base for weapon controllers. The constructor subscribes to the update subscriber's frame
 * and fixed-step events and to the reload behaviour's events; Dispose removes all of these and
 * disposes the reload behaviour. Shoot(data) starts a shot sequence. OnUpdate counts down
 * DelayBeforeShoot plus 0.01 s, then the private Shoot resets the timer and calls the subclass
 * OnShoot once per request. The sequence then stays active until a finish time derived from the
 * fire interval runs out. Shoot itself does not consult CanShoot. Reload progress events are
 * clamped to 1 before being passed on.
 */
using System;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Weapon.Domain;
using NORLAVEX.Battle.Weapon.Magazine;
using NORLAVEX.Battle.Targeting;
using NORLAVEX.Factory;
using NORLAVEX.UI.Game.HUD;
using NORLAVEX.Core;
using UnityEngine;

namespace NORLAVEX.Battle.Weapon
{
    public abstract class WeaponController<TView, TModel> : IWeaponController where TView : Component, IWeaponView
        where TModel : class, IWeaponModel
    {
        private readonly IUpdateSubscriber _updateSubscriber;

        private IDestroyableController _weaponHolder;
        private IDestroyableController _target;

        /// <summary>
        /// Owned by this controller; Dispose disposes it.
        /// </summary>
        protected IReloadBehaviour _reloadBehaviour;

        /// <summary>
        /// True while a shot sequence is running, from the first request until _timeToFinishShoot
        /// runs out.
        /// </summary>
        private bool _shoot;
        /// <summary>
        /// Set by each Shoot request and cleared when OnShoot fires, so each request fires at most
        /// once.
        /// </summary>
        private bool _firstShoot;
        private float _timeToShoot;
        private float _timeToFinishShoot;
        private float _enhancedFactor;

        public event Action<IWeaponController, float, int> UpdateAmmoMagazineEvent;
        public event Action<IWeaponController, float> AmmoReloadingEvent;

        public abstract bool CanShoot();

        protected abstract void OnShoot();
        protected abstract void OnDispose();

        public bool IsReloading()
        {
            return _reloadBehaviour.Reloading;
        }

        public Transform WeaponTransform { get; private set; }
        public IWeaponModel WeaponModel => Model;

        protected TView View { get; }
        protected TModel Model { get; }

        protected WeaponShootData ShootData { get; private set; }

        protected IBulletFactory BulletFactory { get; private set; }

        protected WeaponController(IUpdateSubscriber updateSubscriber, TView view, TModel model, IReloadBehaviour reloadBehaviour)
        {
            View = view;
            Model = model;

            _updateSubscriber = updateSubscriber;
            _updateSubscriber.UpdateEvent += Update;
            _updateSubscriber.FixedUpdateEvent += FixedUpdate;

            _reloadBehaviour = reloadBehaviour;
            _reloadBehaviour.UpdateAmmoMagazineEvent += UpdateAmmoMagazine;
            _reloadBehaviour.AmmoReloadingEvent += OnAmmoReloading;
        }

        public void ApplyBulletFactory(IBulletFactory bulletFactory)
        {
            BulletFactory = bulletFactory;
        }

        public void Shoot(WeaponShootData data)
        {
            ShootData = data;
            Model.ShootTimer = 0;
            _weaponHolder = data.WeaponHolder;
            _target = ShootData.Target;

            // ShootTimer was just zeroed, so shootTimer is -TimeBetweenShoot, which is at most
            // deltaTime for any non-negative interval. ShootTimer therefore ends at
            // -TimeBetweenShoot, for example -0.25 for the single shooter, until the actual shot
            // resets it to 0.
            var shootTimer = Model.ShootTimer - Model.TimeBetweenShoot;
            Model.ShootTimer = shootTimer <= Time.deltaTime ? shootTimer : 0;

            _enhancedFactor = ShootData.EnhancedFactor;
            var shootTimeMin = Model.TimeBetweenShoot + 0.01F;
            
            // Long intervals are replaced by 0.1, so the sequence stays short. An interval of 1
            // gives 1.01, but 2 gives 2.01, which is above 1.75 and becomes 0.1.
            if (shootTimeMin > 1.75F)
            {
                shootTimeMin = 0.1F;
            }
            
            // For the scatter preset this is 0.25 + 1.01 = 1.26 s.
            _timeToFinishShoot = Model.DelayBeforeShoot + shootTimeMin;
            
            _firstShoot = true;
            // The delay countdown is only restarted when no sequence is running; a repeated
            // request keeps the current countdown and only re-arms _firstShoot.
            if (!_shoot)
            {
                _shoot = true;
                // The extra 0.01 s keeps the countdown above zero even with no delay, so for
                // example a 0.25 delay becomes 0.26.
                _timeToShoot = Model.DelayBeforeShoot + 0.01F;
            }

            // Only true when a sequence is already past its delay, so a repeated request in that
            // window fires at once.
            if (_timeToShoot <= 0F)
            {
                Shoot();
            }
        }
        

        public void SetWeaponContainer(WeaponContainer container, Vector3 eulerAngle)
        {
            View.SetParent(container, eulerAngle);
            // The container's BarrelEnd becomes this controller's WeaponTransform.
            WeaponTransform = container.BarrelEnd;
        }
        
        public void SetWeaponEnd(Transform barrelEnd)
        {
            View.SetBarrelEnd(barrelEnd);
        }

        public virtual void ApplyWeaponReload(WeaponReloadBehaviour reloadBehaviour, bool primary)
        {
            if (!primary)
            {
                // Only secondary weapons are registered here; RangedWeaponController registers
                // primaries.
                reloadBehaviour.ApplySecondaryWeapon(Model);
            }
        }
        
        public void Dispose()
        {
            _updateSubscriber.UpdateEvent -= Update;
            _updateSubscriber.FixedUpdateEvent -= FixedUpdate;

            _reloadBehaviour.UpdateAmmoMagazineEvent -= UpdateAmmoMagazine;
            _reloadBehaviour.AmmoReloadingEvent -= OnAmmoReloading;

            _reloadBehaviour.Dispose();
            
            OnDispose();
        }

        protected void UpdateAmmoMagazine(float value, int ammo)
        {
            // Progress above 1 is clamped, so 1.2 is reported as 1.
            value = Mathf.Min(value, 1F);
            UpdateAmmoMagazineEvent?.Invoke(this, value, ammo);
        }

        private void OnAmmoReloading(float value)
        {
            value = Mathf.Min(value, 1F);
            AmmoReloadingEvent?.Invoke(this, value);
        }
        
        protected virtual void OnUpdate(float deltaTime)
        {
            // The timer grows every frame, whether or not a sequence is running.
            Model.ShootTimer += deltaTime;
            if (_shoot)
            {
                // Both countdowns use Unity's frame delta rather than the deltaTime parameter.
                _timeToShoot -= Time.deltaTime;
                if (_timeToShoot <= 0F)
                {
                    if (_firstShoot)
                    {
                        Shoot();
                    }

                    // The finish countdown only starts after the delay has elapsed.
                    _timeToFinishShoot -= Time.deltaTime;
                    if (_timeToFinishShoot <= 0F)
                    {
                        _shoot = false;
                    }
                }
            }
        }
        
        protected virtual void OnFixedUpdate(float deltaTime)
        {
            
        }
        
        private void Update(float deltaTime)
        {
            OnUpdate(deltaTime);
            // The reload behaviour is updated after this controller's own update each frame.
            _reloadBehaviour.Update(deltaTime);
        }
        
        private void FixedUpdate(float deltaTime)
        {
            OnFixedUpdate(deltaTime);
        }

        private void Shoot()
        {
            _firstShoot = false;
            // Resetting to 0 starts the cooldown that CanShoot and the muzzle smoke timing
            // measure.
            Model.ShootTimer = 0;
            OnShoot();
        }
    }
}
