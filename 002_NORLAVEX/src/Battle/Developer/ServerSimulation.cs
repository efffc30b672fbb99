/*
 * Acts as a battle server on the client: handlers for local notify messages (kit use, pickups,
 * damage, box opening) answer each one by filling a sync message from IMessageSyncNotifier and
 * sending it. One counter hands out runtime ids for the local player, the scene and every created
 * item. DTOs made by the Create methods are kept under those ids, and GetSceneObjectModel and the
 * kit and pickup handlers read them back, so an item must be created here before a notify refers
 * to it. Damage comes from design weapon attributes, is then adjusted by public test switches, and
 * a destroyed non-unit target spreads fixed damage to nearby objects through coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity;
using Design.Model.Entity.Attributes;
using Design.Model.Entity.Interactives;
using Design.Model.Enums;
using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Base;
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Effects;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.DesignModel;
using UnityEngine;
using Zenject;
using Ammo = Torderia.Messaging.Protocol.Dto.Ammo;
using Backpack = Torderia.Messaging.Protocol.Dto.Backpack;
using Booster = Torderia.Messaging.Protocol.Dto.Booster;
using ImpactOfPlayer = NORLAVEX.Battle.Domain.ImpactOfPlayer;

namespace NORLAVEX.Battle.Developer {
    public class ServerSimulation : IDisposable {
        /// <summary>
        /// Fixed damage that an exploding object deals to each live destroyable within the
        /// explosion radius.
        /// </summary>
        private const int InterObjectDamage = 150;
        private const string SpeedKitAssetName = "uk_S03";
        private const float SpeedKitMoveSpeed = 1.25f;
        
        private IMessageSubscriber _messageSubscriber;
        private IMessageSyncNotifier _messageSyncNotifier;
        /// <summary>
        /// Zenject fills the injected fields after construction, so the constructor must not use
        /// them and does not.
        /// </summary>
        [Inject] private DestroyableIdMapper _idMapper;
        [Inject] private IDesignSnapshot _designSnapshot;
        [Inject] private IEffectManager _effectManager;
        
        /// <summary>
        /// GetNewRuntimeId increments before returning, so the first id issued is 2: the local
        /// player gets 2, the scene 3 and the first created item 4.
        /// </summary>
        private int _lastRuntimeId = 1;
        private int _localPlayerId;
        private int _sceneId;
        
        /// <summary>
        /// Registry of every DTO created here, keyed by runtime id, and later cast back to its
        /// concrete type by GetSceneObjectModel and OnUseKitEnd.
        /// </summary>
        private Dictionary<int, global::Torderia.Messaging.Protocol.Dto.Base.GameObject> _dtoRuntimeIds = new Dictionary<int, global::Torderia.Messaging.Protocol.Dto.Base.GameObject>();
        /// <summary>
        /// Maps a weapon's runtime id to its design entry. OnDealDamageNotify requires the firing
        /// weapon to be here, and CreateBox adds box weapons.
        /// </summary>
        private Dictionary<int, global::Design.Model.Entity.Weapon> _weaponsRuntimeIds = new Dictionary<int, global::Design.Model.Entity.Weapon>();
        /// <summary>
        /// Filled from outside through PlayerStats; GetPlayerStat only reads it.
        /// </summary>
        private Dictionary<int, NetworkPlayerStats> _playerStats = new Dictionary<int, NetworkPlayerStats>();

        public int LocalPlayerId => _localPlayerId;
        public int SceneId => _sceneId;
        public Dictionary<int, NetworkPlayerStats> PlayerStats => _playerStats;
        public Dictionary<int, global::Design.Model.Entity.Weapon> WeaponsRuntimeIds => _weaponsRuntimeIds;
        /// <summary>
        /// Running total of every damage amount sent, including zero hits and chain explosion
        /// damage.
        /// </summary>
        public int PlayerDamageDeal { get; set; }
        /// <summary>
        /// When set, shots with an enhanced factor below 0.01 deal no damage.
        /// </summary>
        public bool DealDamageEnhanced { get; set; }
        /// <summary>
        /// -1 disables the filter; any other value zeroes damage from every weapon except that one.
        /// </summary>
        public int DealDamageWeaponRuntimeId { get; set; }
        /// <summary>
        /// When set, damage is still calculated, but neither the sync nor a chain explosion is
        /// sent.
        /// </summary>
        public bool DealDamageIgnore { get; set; }
        
        public ServerSimulation(IMessageSubscriber messageSubscriber, IMessageSyncNotifier messageSyncNotifier,
            IMessageNotifier messageNotifier) {
            _messageSyncNotifier = messageSyncNotifier;
            _messageSubscriber = messageSubscriber;
                                    
            // UseKitEndNotify gets two handlers: one echoes the end sync and the other applies
            // medical kit healing. Dispose has to remove exactly the pairs added here.
            _messageSubscriber.Subscribe<UseKitBeginNotify>(OnUseKitBeginNotify);
            _messageSubscriber.Subscribe<UseKitCancelNotify>(OnUseKitCancelNotify);
            _messageSubscriber.Subscribe<UseKitEndNotify>(OnUseKitEndNotify);
            _messageSubscriber.Subscribe<PickupItemNotify>(OnPickupItemNotify);
            _messageSubscriber.Subscribe<DealDamageNotify>(OnDealDamageNotify);
            _messageSubscriber.Subscribe<UseKitEndNotify>(OnUseKitEnd);
            _messageSubscriber.Subscribe<OpenBoxNotify>(OnOpenBox);

            // The local player and the scene take the first two ids, before any item is created.
            _localPlayerId = GetNewRuntimeId();
            
            _sceneId = GetNewRuntimeId();

            DealDamageWeaponRuntimeId = -1;
        }
        
        public void Dispose() {
            _messageSubscriber.Unsubscribe<UseKitBeginNotify>(OnUseKitBeginNotify);
            _messageSubscriber.Unsubscribe<UseKitCancelNotify>(OnUseKitCancelNotify);
            _messageSubscriber.Unsubscribe<UseKitEndNotify>(OnUseKitEndNotify);
            _messageSubscriber.Unsubscribe<PickupItemNotify>(OnPickupItemNotify);
            _messageSubscriber.Unsubscribe<DealDamageNotify>(OnDealDamageNotify);
            _messageSubscriber.Unsubscribe<UseKitEndNotify>(OnUseKitEnd);
            _messageSubscriber.Unsubscribe<OpenBoxNotify>(OnOpenBox);
        }
        
        public void CreateScene() {
            var initSceneRuntimeId = _messageSyncNotifier.GetMessage<InitSceneRuntimeIdSync>();
            initSceneRuntimeId.SceneRuntimeId = _sceneId;            
            
            _messageSyncNotifier.Send(initSceneRuntimeId);
        }
        
        public int GetNewRuntimeId() {
            _lastRuntimeId++;
            return _lastRuntimeId;
        }
        
        
        public Kit CreateKitDto(int designId, KitType kitType) {
            // The kit is registered under its new id so later pickup or kit-end notifies can find
            // it; Add throws if the id is already present.
            var kit = new Kit { DesignId = designId, RuntimeId = GetNewRuntimeId(), Type = kitType };
            _dtoRuntimeIds.Add(kit.RuntimeId, kit);
            return kit;
        }

        public Ammo CreateAmmo(int id) {
            var ammo = new Ammo {DesignId = id, RuntimeId = GetNewRuntimeId()};
            _dtoRuntimeIds.Add(ammo.RuntimeId, ammo);
            return ammo;
        }

        public global::Torderia.Messaging.Protocol.Dto.Weapon CreateWeaponDto(int designId) {
            // Takes a fresh runtime id. The private overload below is for weapons that already
            // have an id.
            return CreateWeaponDto(designId, GetNewRuntimeId());
        }
        
        public NetworkPlayerStats GetPlayerStat(int id) {
            NetworkPlayerStats stat = null;

            // A missing id is logged and null is returned, so callers must handle null.
            if (!_playerStats.TryGetValue(id, out stat)) {
                Debug.LogError($"Player with {id} never exist.");
            }

            return stat;
        }
        
        public void UpdateHealth(int playerId, int health) {
            var updateHealthSync = _messageSyncNotifier.GetMessage<UpdateHealthSync>();
            updateHealthSync.PlayerId = playerId;
            updateHealthSync.Time = Time.realtimeSinceStartup;
            updateHealthSync.Health = health;
            // The target controller is looked up by the same id that goes into PlayerId, so the
            // receiver gets both.
            updateHealthSync.Target = _idMapper.GetItem(playerId);
            _messageSyncNotifier.Send(updateHealthSync);
        }

        public void FinishBattle(BattleFinishModel model) {
            var finishSync = _messageSyncNotifier.GetMessage<BattleFinishedSync>();
            finishSync.BattleFinishModel = model;
            
            _messageSyncNotifier.Send(finishSync);
        }

        private void OnUseKitCancelNotify(UseKitCancelNotify useKitCancelNotify) {
            var useKitCancelSync = _messageSyncNotifier.GetMessage<UseKitCancelSync>();
            useKitCancelSync.PlayerId = _localPlayerId;
            useKitCancelSync.RuntimeId = useKitCancelNotify.RuntimeId;
            useKitCancelSync.Time = Time.realtimeSinceStartup;
            useKitCancelSync.Type = useKitCancelNotify.Type;
            
            _messageSyncNotifier.Send(useKitCancelSync);
        }

        private void OnUseKitEndNotify(UseKitEndNotify useKitEndNotify) {
            var reloadEnd = _messageSyncNotifier.GetMessage<UseKitEndSync>();
            reloadEnd.PlayerId = _localPlayerId;
            reloadEnd.RuntimeId = useKitEndNotify.RuntimeId;
            reloadEnd.Time = Time.realtimeSinceStartup;
            reloadEnd.Type = useKitEndNotify.Type;
            
            _messageSyncNotifier.Send(reloadEnd);
        }
        
        private void OnUseKitBeginNotify(UseKitBeginNotify useKitBeginNotify) {
            var useKitBeginSync = _messageSyncNotifier.GetMessage<UseKitBeginSync>();
            useKitBeginSync.PlayerId = _localPlayerId;
            useKitBeginSync.RuntimeId = useKitBeginNotify.RuntimeId;
            useKitBeginSync.Time = Time.realtimeSinceStartup;
            useKitBeginSync.Type = useKitBeginNotify.Type;
            
            _messageSyncNotifier.Send(useKitBeginSync);
        }

        private void OnPickupItemNotify(PickupItemNotify pickupItemNotify) {
            // The active weapon id is read up front because a weapon pickup swaps it out, and the
            // held weapon has to be reported as dropped.
            var player = _idMapper.GetItem(_localPlayerId) as IUnitController;
            var dropWeaponId = player.GetActiveWeapon().WeaponModel.RuntimeId;
            
            var pickupItemSync = _messageSyncNotifier.GetMessage<PickupItemSync>();
            pickupItemSync.PlayerId = _localPlayerId;
            // Every picked id is resolved with the notify's single RuntimeType, so all ids in one
            // notify must be of that type and already registered.
            foreach (var pickupRuntimeId in pickupItemNotify.RuntimeIds) {
                pickupItemSync.PickupItems.Add(GetSceneObjectModel(pickupItemNotify.RuntimeType, pickupRuntimeId, pickupItemNotify.ContainerId));
            }
            if (pickupItemNotify.RuntimeType == PickupType.Weapon) {
                // A held weapon that was never made here, such as one the player started with,
                // gets a DTO under its existing runtime id. Without it, GetSceneObjectModel would
                // throw on the lookup.
                if (!_dtoRuntimeIds.ContainsKey(dropWeaponId)) {
                    CreateWeaponDto(player.GetActiveWeapon().WeaponModel.WeaponInfo.DesignId, dropWeaponId);
                }
                pickupItemSync.DroppedItems.Add(GetSceneObjectModel(pickupItemNotify.RuntimeType, dropWeaponId, pickupItemNotify.ContainerId));
            }
            _messageSyncNotifier.Send(pickupItemSync);
        }
        
        private void OnOpenBox(OpenBoxNotify openBoxNotify) {
            var openBoxSync = _messageSyncNotifier.GetMessage<OpenBoxSync>();
            openBoxSync.RuntimeId = openBoxNotify.RuntimeId;
            _messageSyncNotifier.Send(openBoxSync);
        }

        /// <summary>
        /// Casts the stored DTO to the class that matches the pickup type, so an unknown id throws
        /// on the lookup and a type mismatch throws on the cast. None returns null, and any other
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        public SceneObjectModel GetSceneObjectModel(PickupType type, int runtimeId, int containerId) {
            switch (type) {
                case PickupType.Ammo:
                    return new AmmoModel((Ammo)_dtoRuntimeIds[runtimeId], containerId);

                case PickupType.Backpack:
                    return new BackpackModel((Backpack)_dtoRuntimeIds[runtimeId], containerId);

                case PickupType.Kit:
                    return new KitModel((Kit) _dtoRuntimeIds[runtimeId], containerId);
                
                case PickupType.Material:
                    return new MaterialModel((global::Torderia.Messaging.Protocol.Dto.Resource) _dtoRuntimeIds[runtimeId], containerId);

                case PickupType.Weapon:
                    return new WeaponModel((global::Torderia.Messaging.Protocol.Dto.Weapon) _dtoRuntimeIds[runtimeId], containerId);

                case PickupType.Accessory:
                    return new AccessoryModel((Accessory) _dtoRuntimeIds[runtimeId], containerId);

                case PickupType.Booster:
                    return new BoosterModel((Booster) _dtoRuntimeIds[runtimeId], containerId);

                case PickupType.None:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        private global::Torderia.Messaging.Protocol.Dto.Weapon CreateWeaponDto(int designId, int runtimeId) {
            var weapon = new global::Torderia.Messaging.Protocol.Dto.Weapon {
                DesignId = designId,
                RuntimeId = runtimeId,
                ChargedAmmo = 4
            };
            _dtoRuntimeIds.Add(weapon.RuntimeId, weapon);
            return weapon;
        }
        
        private void OnDealDamageNotify(DealDamageNotify dealDamageNotify) {
            var targetId = _idMapper.GetId(dealDamageNotify.Target);
            
            // The firing weapon must already be in _weaponsRuntimeIds, or the indexer throws. The
            // design weapon is then found by its id, and a missing attribute counts as 0.
            var designId = _weaponsRuntimeIds[dealDamageNotify.WeaponRuntimeId].Id;
            var designWeapon = _designSnapshot.Weapons.FirstOrDefault(weapon => weapon.Id == designId);
            var damageAttribute = designWeapon.Attributes.FirstOrDefault(a => a.Type == WeaponAttributeType.DamagePerShot);
            var fireRangeAttribute = designWeapon.Attributes.FirstOrDefault(a => a.Type == WeaponAttributeType.Range);
            var playerDamage = damageAttribute == null ? 0 : (int) damageAttribute.Value;
            // The range attribute, scaled by (EnhancedFactor + 1) and clamped to at least 1,
            // multiplies the per-shot damage. Example: damage 20, range 0.5, factor 0 gives 0.5,
            // clamped to 1, so 20; range 3 with factor 0 gives 60.
            var fireRange = (fireRangeAttribute == null ? 0f : (float) fireRangeAttribute.Value) * (dealDamageNotify.EnhancedFactor + 1);
            if (fireRange < 1) {
                fireRange = 1;
            }
            var weaponDamage = Mathf.RoundToInt(playerDamage * fireRange);
            
            // An enhanced shot whose scaling left the damage unchanged gets one extra point.
            // Example: damage 20, range 0.5, factor 1 gives 1.0 and 20, which becomes 21.
            if (DealDamageEnhanced && dealDamageNotify.EnhancedFactor < 0.01f) {
                weaponDamage = 0;
            } else if (dealDamageNotify.EnhancedFactor > 0.01f && fireRangeAttribute != null && fireRangeAttribute.Value > 0 && playerDamage == weaponDamage) {
                weaponDamage++;
            }

            if (DealDamageWeaponRuntimeId != -1 && dealDamageNotify.WeaponRuntimeId != DealDamageWeaponRuntimeId) {
                weaponDamage = 0;
            }
            
            // The target's current health is read before anything is sent and can go negative.
            // Only a unit target is clamped to 0, in DealDamageSync.
            var healthLeft = (int) dealDamageNotify.Target.DestroyableModel.Health.Value - weaponDamage;
            if (!DealDamageIgnore) {
                DealDamageSync(dealDamageNotify.Shooter, dealDamageNotify.WeaponRuntimeId, healthLeft, dealDamageNotify.Target,
                    targetId, weaponDamage, dealDamageNotify.EnhancedFactor, dealDamageNotify.HitType);

                // Only non-unit targets reduced to zero explode; killed units go through the
                // PlayerKilledSync path instead.
                if (healthLeft <= 0 && !(dealDamageNotify.Target is IUnitController)) {
                    ExplosiveObjectDamage(dealDamageNotify.Target, dealDamageNotify.Shooter, dealDamageNotify.WeaponRuntimeId);
                }
            }
        }
                
        private void ExplosiveObjectDamage(IDestroyableController target, IDestroyableController shooter, int weaponRuntimeId) {
            // Only the first interactive design object is used, and only if it is an
            // ExplosiveObject; otherwise nothing explodes.
            var explosiveObject = _designSnapshot.InteractiveObjects.FirstOrDefault() as Design.Model.Entity.Interactives.ExplosiveObject;
            if (explosiveObject != null) {
                var range = explosiveObject.Radius;
                foreach (var entry in _idMapper.ItemById) {
                    var targetController = entry.Value;
                    // Skips the exploding object itself and anything already dead, then hits every
                    // mapped destroyable whose distance to the exploding object is within the
                    // radius.
                    if (targetController != target && targetController.DestroyableModel.IsAlive) {
                        if (Vector3.Distance(targetController.DestroyableView.Transform.position, target.DestroyableView.Transform.position) <= range) {
                            // Health left is captured now, when the hit is scheduled, not when the
                            // coroutine runs a frame later.
                            var healthLeft = (int) targetController.DestroyableModel.Health.Value - InterObjectDamage;
                            (target.DestroyableView as MonoBehaviour).StartCoroutine(DealDamageInteractiveObject(shooter, weaponRuntimeId, healthLeft,
                                targetController, entry.Key, 0.0f));
                        }
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Waits until the end of the frame, so each link of a chain explosion is sent on a later
        /// frame. A neighbour reduced to zero explodes in turn before its own damage sync is sent.
        /// The chain does not depend on DealDamageIgnore; only the sync does.
        /// </summary>
        private IEnumerator DealDamageInteractiveObject(IDestroyableController shooter, int weaponRuntimeId, int healthLeft,IDestroyableController target, int targetRuntimeId, float enhanceFactor) {
            yield return new WaitForEndOfFrame();
            if (healthLeft <= 0 && !(target is IUnitController)) {
                ExplosiveObjectDamage(target, shooter, weaponRuntimeId);
            }
            if (!DealDamageIgnore) {
                DealDamageSync(shooter, weaponRuntimeId, healthLeft, target, targetRuntimeId, InterObjectDamage, enhanceFactor, HitType.None);
            }
        }
        
        private void DealDamageSync(IDestroyableController shooter, int weaponRuntimeId, int healthLeft,
                    IDestroyableController target, int targetRuntimeId,
                    int damage, float enhanceFactor, HitType type) {
                    
                    // A unit whose health drops to zero or below is clamped to 0, and its kill
                    // message is sent before the damage message. The killer id is always the local
                    // player.
                    if (healthLeft <= 0 && target is IUnitController) {
                        healthLeft = 0;
                        var playerKilledSync = _messageSyncNotifier.GetMessage<PlayerKilledSync>();
                        playerKilledSync.Time = Time.realtimeSinceStartup;
                        playerKilledSync.PlayerId = targetRuntimeId;
                        playerKilledSync.PlayerKilledModel = new PlayerKilledModel {
                            ImpactType = ImpactType.Unit,
                            ImpactOfDeath = new ImpactOfPlayer {
                                Killer = shooter,
                                KillerWeaponId = weaponRuntimeId,
                                KillerId = _localPlayerId,
                            },
                            Victim = target
                        };
                        _messageSyncNotifier.Send(playerKilledSync);
                    }

                    var dealDamageSync = _messageSyncNotifier.GetMessage<DealDamageSync>();
                    dealDamageSync.DamageAmount = damage;
                    dealDamageSync.HealthLeft = healthLeft;
                    dealDamageSync.PlayerId = _localPlayerId;
                    dealDamageSync.TargetId = targetRuntimeId;
                    dealDamageSync.Shooter = shooter;
                    dealDamageSync.Target = target;
                    dealDamageSync.Time = Time.realtimeSinceStartup;
                    dealDamageSync.EnhancedFactor = enhanceFactor;
                    dealDamageSync.WeaponRuntimeId = weaponRuntimeId;
                    dealDamageSync.HitType = type;
                    PlayerDamageDeal += damage;
                    _messageSyncNotifier.Send(dealDamageSync);
                }
        
        public void CreateBox(Vector3 pos, List<global::Torderia.Messaging.Protocol.Dto.Base.GameObject> dtoObjects) {
            var message = _messageSyncNotifier.GetMessage<SceneObjectSpawnSync>();
            var position = pos;
            // The box takes a fresh runtime id and is parented to the scene id; its contents use
            // the box id as their container.
            var box = new BoxModel(GetNewRuntimeId(), position, BoxType.Small, false, _sceneId);
            message.SceneObjects.Add(box);
            // Only kits, ammo and weapons become scene objects; any other DTO type in the list is
            // skipped.
            foreach (var gameObject in dtoObjects) {
                if (gameObject is Kit) {
                    message.SceneObjects.Add(new KitModel(gameObject as Kit, box.RuntimeId));
                } else if (gameObject is Ammo) {
                    message.SceneObjects.Add(new AmmoModel(gameObject as Ammo, box.RuntimeId));
                } else if (gameObject is global::Torderia.Messaging.Protocol.Dto.Weapon) {
                    var weaponSceneObjectModel = new WeaponModel(gameObject as global::Torderia.Messaging.Protocol.Dto.Weapon, box.RuntimeId);
                    message.SceneObjects.Add(weaponSceneObjectModel);
                    // Box weapons are registered so damage from them can later be resolved in
                    // OnDealDamageNotify; a duplicate runtime id throws.
                    WeaponsRuntimeIds.Add(weaponSceneObjectModel.RuntimeId, _designSnapshot.Weapons.FirstOrDefault(w => w.Id == weaponSceneObjectModel.DesignId));
                }
            }
            _messageSyncNotifier.Send(message);
        }
        
        private void OnUseKitEnd(UseKitEndNotify notify) {
            // Only medical kits heal. The kit must have been created through CreateKitDto, and its
            // design entry supplies a flat health amount.
            if (notify.Type == KitType.MedicalKit) {
                var kit = (Kit) _dtoRuntimeIds[notify.RuntimeId];
                var medicalKit = _designSnapshot.MedicalKits.FirstOrDefault(medical => medical.Id == kit.DesignId);
                var health = medicalKit.HealthModifierAbsolute;
                var player = _idMapper.GetItem(_localPlayerId) as IUnitController;
                // Healing is applied only while the local player's current health is above 2, and
                // the new value is current health plus the kit's modifier, with no upper cap here.
                if (player.Model.Health.Value > 2) {
                    UpdateHealth(_localPlayerId, (int) (player.Model.Health.Value + health));
                }
            }
        }
    }
}
