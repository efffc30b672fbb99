/*
 * Turns gameplay events for one local unit into toast notifications. ApplyUnitController wires up
 * weapon events, statistics updates and pickup and kill messages, and Dispose removes them.
 * Out-of-ammo and no-target events replace the current toast immediately, while pickups and
 * alive-count changes are queued. Kills go to the kill feed. Each picked item is matched to its
 * design snapshot entry by design id.
 */
using System;
using System.Linq;
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.UI.Game.ToastNotification.Domain;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Battle.Statistics;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.DesignModel;
using UnityEngine;
using Zenject;

namespace NORLAVEX.UI.Game.ToastNotification
{
    public class ToastNotificationListener : IToastNotificationListener, IDisposable
    {
        #region Fields

        [Inject] private IToastNotificationManager _notificationManager;

        [Inject] private IMessageSubscriber _messageSubscriber;

        [Inject] private IDesignSnapshot _designSnapshot;
        [Inject] private IGameStatisticsService _gameStatisticsService;

        /// <summary>
        /// Set by ApplyUnitController. Dispose checks it to know whether the weapon events were
        /// subscribed.
        /// </summary>
        private IUnitController _unitController;
        private IWeaponManager _weaponManager;
        private int _unitId;

        #endregion

        #region IToastNotificationListener implementation

        public void ApplyUnitController(IUnitController unitController, int unitId)
        {
            _unitController = unitController;
            // Only a LocalUnitController supplies a weapon manager, and the subscriptions below
            // use it directly.
            _weaponManager = (_unitController as LocalUnitController)?.WeaponManager;

            _unitId = unitId;

            _weaponManager.EmptyAmmoShootEvent += OnFindMoreAmmo;
            _weaponManager.NoTargetEvent += OnNoTarget;

            // This is a virtual hook, so a subclass can leave out alive-count toasts.
            SubscribeGameStatistics();

            _messageSubscriber.Subscribe<PickupItemSync>(OnPickupItemSync);
            _messageSubscriber.Subscribe<PlayerKilledSync>(OnPlayerKilled);
        }

        public void Dispose()
        {
            // A stored controller means ApplyUnitController ran and attached the weapon handlers.
            if (_unitController != null)
            {
                _weaponManager.EmptyAmmoShootEvent -= OnFindMoreAmmo;
                _weaponManager.NoTargetEvent -= OnNoTarget;
            }

            if (_gameStatisticsService != null)
            {
                _gameStatisticsService.StatisticsUpdateEvent -= OnStatisticsUpdate;
            }

            _messageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItemSync);
            _messageSubscriber.Unsubscribe<PlayerKilledSync>(OnPlayerKilled);
        }

        protected virtual void SubscribeGameStatistics()
        {
            _gameStatisticsService.StatisticsUpdateEvent += OnStatisticsUpdate;
        }

        #endregion

        #region Event handlers

        private void OnFindMoreAmmo(IWeaponModel weaponModel)
        {
            var notification = new OutOfAmmoNotification(weaponModel);
            _notificationManager.ShowSingleNotification(notification);
        }

        private void OnNoTarget()
        {
            var notification = new NoTargetNotification();
            _notificationManager.ShowSingleNotification(notification);
        }

        private void OnPickupItemSync(PickupItemSync itemSync)
        {
            // Pickups made by other players are ignored.
            if (_unitId != itemSync.PlayerId) return;

            // Each picked item produces at most one queued toast, in pickup order.
            for (var i = 0; i < itemSync.PickupItems.Count; i++)
            {
                IToastNotification toastNotification = null;

                var type = itemSync.PickupItems[i].RuntimeType;

                switch (type)
                {
                    case PickupType.Ammo:
                    {
                        toastNotification = new AmmoPickupNotification(
                            _designSnapshot.Ammos.Find(m => m.Id == itemSync.PickupItems[i].DesignId));
                        break;
                    }
                    case PickupType.Booster:
                    {
                        toastNotification = new BoosterPickupNotification(
                            _designSnapshot.Boosters.Find(m => m.Id == itemSync.PickupItems[i].DesignId));
                        break;
                    }
                    case PickupType.Backpack:
                    {
                        toastNotification = new BackpackPickupNotification(
                            _designSnapshot.Backpacks.Find(m => m.Id == itemSync.PickupItems[i].DesignId));
                        break;
                    }
                    case PickupType.Kits:
                    {
                        // Kits are cast to KitModel to read their kit type. A kit type other than
                        // health or steam leaves the toast null, so nothing is queued.
                        var kit = itemSync.PickupItems[i] as KitModel;
                        if (kit.Type == KitType.HealthKit)
                        {
                            toastNotification = new HealthKitPickupNotification(
                                _designSnapshot.MedicalKits.Find(mk => mk.Id == kit.DesignId));
                        }

                        if (kit.Type == KitType.SteamHealth)
                        {
                            toastNotification = new SteamKitPickupNotification(
                                _designSnapshot.SteamKits.Find(sk => sk.Id == kit.DesignId));
                        }

                        break;
                    }
                    case PickupType.Material:
                    {
                        toastNotification = new MaterialPickupNotification(
                            _designSnapshot.Materials.Find(m => m.Id == itemSync.PickupItems[i].DesignId));
                        break;
                    }
                    case PickupType.Weapon:
                    {
                        // The first weapon dropped in the same sync, if any, is compared with the
                        // picked weapon to choose the arrow.
                        var droppedWeapon = (WeaponModel)itemSync.DroppedItems.FirstOrDefault(item =>
                                                                                              item.RuntimeType
                                                                                              == PickupType.Weapon);
                        
                        toastNotification = OnPickupWeaponSync((WeaponModel)itemSync.PickupItems[i], droppedWeapon);

                        break;
                    }
                    case PickupType.Accessory:
                    {
                        toastNotification = new AccessoryPickupNotification(
                            _designSnapshot.AccessoryObjects.Find(sk => sk.Id == itemSync.PickupItems[i].DesignId));
                        break;
                    }
                    default:
                        // An unknown pickup type throws, so items after it in this sync get no
                        // toast.
                        throw new ArgumentOutOfRangeException();
                }

                if (toastNotification != null)
                {
                    _notificationManager.AddNotification(toastNotification);
                }
            }
        }

        /// <summary>
        /// Compares the design value tiers of the picked and dropped weapons. Picking up with
        /// nothing dropped counts as Better, while a different category or an equal tier gives
        /// None. For example, dropped tier 3 and picked tier 2 gives Worse, and dropped tier 1 and
        /// picked tier 2 gives Better.
        /// </summary>
        private WeaponPickupNotification OnPickupWeaponSync(WeaponModel weaponModel, WeaponModel droppedWeapon)
        {
            var weapon = _designSnapshot.Weapons.Find(w => w.Id == weaponModel.DesignId);

            var compareType = CompareType.None;

            if (droppedWeapon != null)
            {
                var droppedWeaponModel = _designSnapshot.Weapons.Find(w => w.Id == droppedWeapon.DesignId);

                if (weapon.Category == droppedWeaponModel.Category)
                {
                    // The absolute difference being above 0 simply means the tiers differ.
                    if (Mathf.Abs(droppedWeaponModel.ValueTier - weapon.ValueTier) > 0)
                    {
                        compareType = droppedWeaponModel.ValueTier > weapon.ValueTier
                            ? CompareType.Worse
                            : CompareType.Better;
                    }
                }
            }
            else
            {
                compareType = CompareType.Better;
            }

            return new WeaponPickupNotification(weapon, weapon.AssetName, compareType);
        }

        private void OnStatisticsUpdate()
        {
            var aliveCount = _gameStatisticsService.GetAliveCount();
            // Announces the remaining count only at 10 and at 5, 4, 3 and 2. A count of 1, or any
            // other count, produces nothing.
            if (aliveCount == 10 || (aliveCount <= 5 && aliveCount > 1))
            { 
                var notification = new UpdateAliveCountNotification(aliveCount);
            
                _notificationManager.AddNotification(notification);
            }
        }

        private void OnPlayerKilled(PlayerKilledSync playerKilledSync)
        {
            var playerKilledModel = playerKilledSync.PlayerKilledModel;
            var notification = new KillNotification(playerKilledSync.PlayerKilledModel.Victim.DestroyableModel.Name);
            
            // Safezone deaths and player or bot kills add the cause. Any other impact type shows
            // only the victim's name.
            switch (playerKilledModel.ImpactType)
            {
                case ImpactType.Safezone:
                    notification.ShowKillBySafezone();
                    break;
                case ImpactType.Player:
                case ImpactType.Bot:
                    // For player and bot impacts, the cause of death is read as ImpactOfPlayer to
                    // get the killer's name and whether the killer is a player.
                    var impactOfPlayer = (ImpactOfPlayer) playerKilledModel.ImpactOfDeath;
                    notification.ShowKillByPlayer(impactOfPlayer.Killer.DestroyableModel.Name, impactOfPlayer.Killer.DestroyableModel.IsPlayer);
                    break;
            }

            // Kill notifications skip the toast queue entirely.
            _notificationManager.ShowKillNotification(notification);
        }
        
        #endregion
    }
}
