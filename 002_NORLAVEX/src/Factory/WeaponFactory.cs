/*
 * Builds weapon controllers for units and hands out pooled projectile objects to them. When
 * injected, it walks the design snapshot and creates one bullet pool for each distinct projectile
 * asset name, plus shared pools for melee bumps and explosion particles. GetWeapon asks the model
 * factory for a model and picks a view prefab, reload behaviour and controller by the model's
 * behaviour. It gives itself to the controller as the bullet source, and only then computes
 * attributes and writes them into the model. Controllers later call the Get...Behaviour methods,
 * which draw from those pools and stamp each item with the firing weapon's runtime id.
 */
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon.DTO;
using Design.Model.Unity.Attributes;
using UnityEngine;
using Zenject;
using Component = UnityEngine.Component;

namespace NORLAVEX.Factory
{
    using System.Collections.Generic;
    using Loging;
    using Battle.Weapon;
    using Battle.Weapon.Melee.Model;
    using Battle.Weapon.Melee.Projectile;
    using Battle.Weapon.Melee.View;
    using Battle.Weapon.Domain;
    using Core;
    using Pool;
    using Battle.Weapon.Projectile;
    using Battle.Weapon.Range.Model;
    using Battle.Weapon.Range.View;
    using Magazine = Battle.Weapon.Magazine;


    public class WeaponFactory : BaseFactory, IWeaponFactory, IBulletFactory
    {
        #region paths

        /// <summary>
        /// Resource paths are built by joining these parts, e.g. the default bullet prefab is
        /// Weapon/Projectile/DefaultBullet and the explosion effect is
        /// Weapon/Particles/pr_explosion.
        /// </summary>
        private const string WeaponPath = "Weapon/";
        private const string ProjectilePath = "Projectile/";
        private const string ProjectileVisulaPath = "Visual/";
        private const string ProjectileVisualPrefix = "pr_bullet_";
        private const string DefaultBulletPrefab = "DefaultBullet";
        private const string ExplosiveBulletPrefab = "ExplosiveBullet";
        private const string MeleeBumpPrefab = "MeleeBump";
        private const string ScatterPrefab = "Scatter";
        private const string SingleShootPrefab = "SingleShoot";
        private const string AutomaticPrefab = "Automatic";
        private const string MeleePrefab = "Melee";
        private const string VisualParticalPath = "Particles/";
        private const string VisualShootPrefix = "pr_shot_";
        private const string ExplosionVisual = "pr_explosion";

        #endregion

        #region pool items

        /// <summary>
        /// One pool serves every melee weapon, whatever its asset name; it is created in
        /// Initialize, so it is null until that runs.
        /// </summary>
        private ExpandablePoolItems<MeleeBumpBehaviour>
            _meleeBehaviours;

        /// <summary>
        /// One pool per distinct projectile asset name, keyed by the string's hash code, so lookups
        /// must pass the same asset name the design data holds; filled only in Initialize.
        /// </summary>
        private readonly Dictionary<int, VisualPoolItems<DefaultBulletBehaviour>> _defaultBulletBehaviours;
        private readonly Dictionary<int, VisualPoolItems<MeleeBumpBehaviour>> _meleeBumpBehaviours;
        /// <summary>
        /// Keyed the same way as the default bullet pools, for weapons whose behaviour is
        /// Explosive.
        /// </summary>
        private readonly Dictionary<int, VisualPoolItems<ExplosiveBulletBehaviour>> _explosiveBulletBehaviours;
        /// <summary>
        /// Shared pool of explosion effects; one item is taken and attached each time an explosive
        /// bullet is handed out.
        /// </summary>
        private ExpandablePoolItems<ExplosiveParticle> _explosiveParticles;

        #endregion

        private readonly IDestroyableManager _destroyableManager;
        private readonly IUpdateSubscriber _updateSubscriber;
        /// <summary>
        /// Set by Initialize rather than the constructor, so GetWeapon depends on injection having
        /// completed.
        /// </summary>
        private IWeaponModelFactory _weaponModelFactory;
        private DesignModel.IDesignSnapshot _designSnapshot;

        public WeaponFactory(IUpdateSubscriber updateSubscriber, IDestroyableManager destroyableManager)
        {
            _destroyableManager = destroyableManager;
            _updateSubscriber = updateSubscriber;

            _defaultBulletBehaviours = new Dictionary<int, VisualPoolItems<DefaultBulletBehaviour>>();
            _explosiveBulletBehaviours = new Dictionary<int, VisualPoolItems<ExplosiveBulletBehaviour>>();
        }

        /// <summary>
        /// Zenject calls this injection method after construction; pool setup needs the design
        /// snapshot, so it all happens here rather than in the constructor.
        /// </summary>
        [Inject]
        public void Initialize(IWeaponModelFactory weaponModelFactory, DesignModel.IDesignSnapshot designSnapshot)
        {
            _weaponModelFactory = weaponModelFactory;
            _designSnapshot = designSnapshot;

            // Both shared pools get a size argument of 5 and a callback that instantiates a fresh
            // prefab for each new item.
            _meleeBehaviours = new ExpandablePoolItems<MeleeBumpBehaviour>(CreateMeleeBulletBehaviour, 5);
            _explosiveParticles = new ExpandablePoolItems<ExplosiveParticle>(CreateExplosiveParticle, 5);

            foreach (Design.Model.Entity.Weapon weaponModel in _designSnapshot.Weapons)
            {
                // Weapons without a projectile asset get no pool and never reach the switch, so
                // they cannot trigger the exception below.
                if (string.IsNullOrEmpty(weaponModel.ProjectileAssetName))
                {
                    continue;
                }

                var assetHash = weaponModel.ProjectileAssetName.GetHashCode();

                switch (weaponModel.Behavior)
                {
                    // Melee bumps come from the single shared melee pool, so no per-asset pool is
                    // made.
                    case Design.Model.Enums.WeaponBehavior.Melee:
                        break;
                    case Design.Model.Enums.WeaponBehavior.Single:
                    case Design.Model.Enums.WeaponBehavior.Scatter:
                    case Design.Model.Enums.WeaponBehavior.Automatic:
                    case Design.Model.Enums.WeaponBehavior.ChargedShot:
                        // Several weapons may name the same projectile asset; the ContainsKey
                        // check lets the first create the pool and the rest reuse it, e.g. two
                        // rifles naming one asset yield a single pool of 10.
                        if (!_defaultBulletBehaviours.ContainsKey(assetHash))
                        {
                            _defaultBulletBehaviours.Add(assetHash,
                                new VisualPoolItems<DefaultBulletBehaviour>(CreateDefaultBulletBehaviour,
                                    weaponModel.ProjectileAssetName, 10));
                        }

                        break;
                    case Design.Model.Enums.WeaponBehavior.Explosive:
                        if (!_explosiveBulletBehaviours.ContainsKey(assetHash))
                        {
                            _explosiveBulletBehaviours.Add(assetHash,
                                new VisualPoolItems<ExplosiveBulletBehaviour>(CreateExplosiveBulletBehaviour,
                                    weaponModel.ProjectileAssetName, 10));
                        }

                        break;
                    default:
                        // Any other behaviour value with a non-empty projectile name aborts
                        // initialization with this exception.
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Order matters: the model is created first, the matching view and controller are built
        /// from it, and only afterwards are attributes computed and written into that model object.
        /// The unit is updated with the weapon's info before the weapon's own attributes are read.
        /// </summary>
        public IWeaponController GetWeapon(int designId, int runtimeId, int chargedAmmo, IUnitController unit)
        {
            IWeaponModel weaponModel = _weaponModelFactory.Create(designId, runtimeId, chargedAmmo);

            IWeaponController weaponController;

            // Only these five behaviours are handled here, and any other value throws. Each branch
            // casts to the concrete type that WeaponModelFactory.Create builds for that behaviour,
            // so both switches must stay in step.
            switch (weaponModel.WeaponBehavior)
            {
                case Design.Model.Enums.WeaponBehavior.Melee:
                    weaponController = GetMeleeWeapon(unit, weaponModel);
                    break;
                case Design.Model.Enums.WeaponBehavior.Single:
                    weaponController = GetSingleShootWeapon(unit, weaponModel);
                    break;
                case Design.Model.Enums.WeaponBehavior.Scatter:
                    weaponController = GetScatterShootWeapon(unit, weaponModel);
                    break;
                case Design.Model.Enums.WeaponBehavior.Automatic:
                    weaponController = GetAutomaticWeapon(unit, weaponModel);
                    break;
                case Design.Model.Enums.WeaponBehavior.Explosive:
                    weaponController = GetExplosiveWeapon(unit, weaponModel);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(weaponModel), weaponModel,
                        "unknown WeaponBehavior");
            }

            // WeaponInfo was built by FillBaseAttributes from the weapon's design Id.
            Services.AttributesCalculator.UpdateUnit(unit, weaponModel.WeaponInfo);
            WeaponAttributes attributes = Services.AttributesCalculator.GetWeaponAttributes(weaponModel.WeaponInfo);
            _weaponModelFactory.FillAttributesInfo(weaponModel, attributes);

            return weaponController;
        }

        /// <summary>
        /// Loads from Weapon/Visual/ plus the name, a different folder from bullet visuals, which
        /// sit under Weapon/Projectile/Visual/ with a pr_bullet_ prefix.
        /// </summary>
        public GameObject GetVisual(string assetName)
        {
            return Instantiate<GameObject>(WeaponPath + ProjectileVisulaPath + assetName);
        }

        /// <summary>
        /// The pool is found by the asset name's hash, so the name must match one seen in
        /// Initialize. Without a pool it logs and returns null, and callers must handle a null
        /// bullet.
        /// </summary>
        public DefaultBulletBehaviour GetDefaultBulletBehaviour(int weaponRuntimeId, string assetName)
        {
            int assetHash = assetName.GetHashCode();
            if (_defaultBulletBehaviours.TryGetValue(assetHash, out VisualPoolItems<DefaultBulletBehaviour> items))
            {
                DefaultBulletBehaviour behaviour = items.GetItem();
                // The item is stamped with the firing weapon because one pool serves every weapon
                // that shares the asset.
                behaviour.WeaponRuntimeId = weaponRuntimeId;
                return behaviour;
            }

            LogService.Log(this, $"No bullets for {assetName}");

            return null;
        }

        public ExplosiveBulletBehaviour GetExplosiveBulletBehaviour(int weaponRuntimeId, string assetName)
        {
            int assetHash = assetName.GetHashCode();
            if (_explosiveBulletBehaviours.TryGetValue(assetHash, out VisualPoolItems<ExplosiveBulletBehaviour> items))
            {
                var behaviour = items.GetItem();
                // Each explosive bullet handed out also takes an explosion particle from the
                // shared pool and has it attached.
                var ExplParticle = GetExplosiveParticle();
                behaviour.WeaponRuntimeId = weaponRuntimeId;
                behaviour.AppllyParticle(ExplParticle);
                return behaviour;
            }

            LogService.Log(this, $"No bullets for {assetName}");

            return null;
        }

        /// <summary>
        /// Draws from the shared melee pool with no asset lookup; before Initialize has run, the
        /// pool field is still null.
        /// </summary>
        public MeleeBumpBehaviour GetAxeMeleeBum(int weaponRuntimeId)
        {
            MeleeBumpBehaviour behaviour = _meleeBehaviours.GetItem();
            behaviour.WeaponRuntimeId = weaponRuntimeId;
            return behaviour;
        }

        private ExplosiveParticle GetExplosiveParticle()
        {
            return _explosiveParticles.GetItem();
        }

        /// <summary>
        /// Pool callback that receives the projectile asset name, builds the common DefaultBullet
        /// prefab and attaches a visual for that asset, e.g. name rifle loads
        /// Weapon/Projectile/Visual/pr_bullet_rifle.
        /// </summary>
        private DefaultBulletBehaviour CreateDefaultBulletBehaviour(string path)
        {
            var behaviour = CreateBullet<DefaultBulletBehaviour>(WeaponPath + ProjectilePath + DefaultBulletPrefab);

            GameObject visual =
                Instantiate<GameObject>(WeaponPath + ProjectilePath + ProjectileVisulaPath + ProjectileVisualPrefix + path);

            behaviour.ApplyBullet(visual);

            return behaviour;
        }

        /// <summary>
        /// Works like the default bullet callback but starts from the ExplosiveBullet prefab; the
        /// explosion particle is attached later, when the bullet is handed out.
        /// </summary>
        private ExplosiveBulletBehaviour CreateExplosiveBulletBehaviour(string path)
        {
            var behaviour =
                CreateBullet<ExplosiveBulletBehaviour>(WeaponPath + ProjectilePath + ExplosiveBulletPrefab);
            GameObject visual =
                Instantiate<GameObject>(WeaponPath + ProjectilePath + ProjectileVisulaPath + ProjectileVisualPrefix + path);
            behaviour.ApplyBullet(visual);

            return behaviour;
        }

        private MeleeBumpBehaviour CreateMeleeBulletBehaviour()
        {
            return CreateBullet<MeleeBumpBehaviour>(WeaponPath + ProjectilePath + MeleeBumpPrefab);
        }

        /// <summary>
        /// Every pooled projectile passes through here. It is deactivated at once so it waits in
        /// the pool hidden, and it receives the destroyable manager before first use.
        /// </summary>
        private T CreateBullet<T>(string path) where T : Component, IItemPool<T>, IProjectileBehaviour
        {
            T bullet = Instantiate<T>(path);
            bullet.gameObject.SetActive(false);

            bullet.ApplyDestroyableManager(_destroyableManager);

            return bullet;
        }

        /// <summary>
        /// Instantiates the Automatic prefab view, initializes it from the model and gives it fire
        /// and smoke particles before the controller is created.
        /// </summary>
        private IWeaponController GetAutomaticWeapon(IUnitController unitController, IWeaponModel weaponModel)
        {
            AutomaticWeaponView weaponView = Instantiate<AutomaticWeaponView>(WeaponPath + AutomaticPrefab);
            var model = (AutomaticWeaponModel)weaponModel;

            weaponView.InitView(model);

            InitParticlesForSingleWeapon(weaponView, weaponModel.ProjectileAssetName);

            // Player units reload manually from their inventory; any other unit gets
            // NetworkReloadBehaviour, which takes neither the model nor an inventory.
            Magazine.IReloadBehaviour reloadBehaviour;
            if (unitController.Model.IsPlayer)
            {
                reloadBehaviour = new Magazine.ManualReloadBehaviour(model, unitController.Inventory);
            }
            else
            {
                reloadBehaviour = new Magazine.NetworkReloadBehaviour();
            }

            var weaponController = new AutomaticWeaponController(_updateSubscriber, weaponView, model, reloadBehaviour);
            // Passes this factory as the controller's bullet source, so its shots come from the
            // pools above.
            weaponController.ApplyBulletFactory(this);

            return weaponController;
        }

        /// <summary>
        /// Follows the same sequence as the automatic weapon, with the SingleShoot prefab and
        /// controller.
        /// </summary>
        private IWeaponController GetSingleShootWeapon(IUnitController unitController, IWeaponModel weaponModel)
        {
            SingleShootView weaponView = Instantiate<SingleShootView>(WeaponPath + SingleShootPrefab);
            var model = (SingleShootModel)weaponModel;

            weaponView.InitView(model);

            InitParticlesForSingleWeapon(weaponView, weaponModel.ProjectileAssetName);

            Magazine.IReloadBehaviour reloadBehaviour;
            if (unitController.Model.IsPlayer)
            {
                reloadBehaviour = new Magazine.ManualReloadBehaviour(model, unitController.Inventory);
            }
            else
            {
                reloadBehaviour = new Magazine.NetworkReloadBehaviour();
            }

            var weaponController = new SingleShootController(_updateSubscriber, weaponView, model, reloadBehaviour);
            weaponController.ApplyBulletFactory(this);

            return weaponController;
        }

        /// <summary>
        /// Differs from the single-shot path in reloading: player units get SingleLoadBehaviour
        /// instead of ManualReloadBehaviour.
        /// </summary>
        private IWeaponController GetScatterShootWeapon(IUnitController unitController, IWeaponModel weaponModel)
        {
            ScatterShootWeaponView weaponView = Instantiate<ScatterShootWeaponView>(WeaponPath + ScatterPrefab);
            var model = (ScatterShootModel)weaponModel;

            weaponView.InitView(model);

            InitParticlesForSingleWeapon(weaponView, weaponModel.ProjectileAssetName);

            Magazine.IReloadBehaviour reloadBehaviour;
            if (unitController.Model.IsPlayer)
            {
                reloadBehaviour = new Magazine.SingleLoadBehaviour(model, unitController.Inventory);
            }
            else
            {
                reloadBehaviour = new Magazine.NetworkReloadBehaviour();
            }

            var weaponController = new ScatterShootWeaponController(_updateSubscriber, weaponView, model, reloadBehaviour);
            weaponController.ApplyBulletFactory(this);

            return weaponController;
        }

        /// <summary>
        /// Melee weapons get no fire or smoke particles, and player units get
        /// OneBulletLoadBehaviour.
        /// </summary>
        private IWeaponController GetMeleeWeapon(IUnitController unitController, IWeaponModel weaponModel)
        {
            MeleeWeaponView weaponView = Instantiate<MeleeWeaponView>(WeaponPath + MeleePrefab);

            var model = (MeleeWeaponModel)weaponModel;

            weaponView.InitView(model);

            Magazine.IReloadBehaviour reloadBehaviour;
            if (unitController.Model.IsPlayer)
            {
                reloadBehaviour = new Magazine.OneBulletLoadBehaviour(model, unitController.Inventory);
            }
            else
            {
                reloadBehaviour = new Magazine.NetworkReloadBehaviour();
            }

            var weaponController = new MeleeWeaponController(_updateSubscriber, weaponView, model, reloadBehaviour);
            weaponController.ApplyBulletFactory(this);

            return weaponController;
        }

        /// <summary>
        /// Reuses the SingleShoot prefab and SingleShootModel, matching Create, which builds
        /// explosive weapons with the single-shot model; only the controller type differs.
        /// </summary>
        private IWeaponController GetExplosiveWeapon(IUnitController unitController, IWeaponModel weaponModel)
        {
            SingleShootView weaponView = Instantiate<SingleShootView>(WeaponPath + SingleShootPrefab);
            var model = (SingleShootModel)weaponModel;

            weaponView.InitView(model);

            InitParticlesForSingleWeapon(weaponView, weaponModel.ProjectileAssetName);

            Magazine.IReloadBehaviour reloadBehaviour;
            if (unitController.Model.IsPlayer)
            {
                reloadBehaviour = new Magazine.ManualReloadBehaviour(model, unitController.Inventory);
            }
            else
            {
                reloadBehaviour = new Magazine.NetworkReloadBehaviour();
            }
            var weaponController =
                      new ExplosiveShootController(_updateSubscriber, weaponView, model, reloadBehaviour);
            weaponController.ApplyBulletFactory(this);

            return weaponController;
        }

        /// <summary>
        /// Each weapon gets its own particle instances: a fire effect chosen by projectile asset,
        /// e.g. Weapon/Particles/pr_shot_rifle, and a smoke effect whose name is the same for every
        /// ranged weapon.
        /// </summary>
        private void InitParticlesForSingleWeapon(IRangedWeaponView view, string assetName)
        {
            string weaponParticlesPath = WeaponPath + VisualParticalPath;

            ParticleSystem fireParticle =
                Instantiate<ParticleSystem>(weaponParticlesPath + VisualShootPrefix + assetName);

            ParticleSystem smoke = Instantiate<ParticleSystem>(weaponParticlesPath + "pr_smoke_wp");
            view.InitFireParticle(fireParticle, smoke);
        }

        /// <summary>
        /// Pool callback for explosion effects; every item comes from the same prefab.
        /// </summary>
        private ExplosiveParticle CreateExplosiveParticle()
        {
            return Instantiate<ExplosiveParticle>(WeaponPath + VisualParticalPath + ExplosionVisual);
        }
    }
}
