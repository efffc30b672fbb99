/*
 * Connects the local player's unit to the battle network layer. Weapon manager events and a timed
 * position sample become outgoing notify messages, and incoming sync messages that name this
 * player's id are applied to the local unit's model, view and attributes. The constructor hooks
 * the fixed-update tick, Initialize subscribes to battle messages and builds the relevance
 * scanner, and ApplyUnit binds the unit and the player id; handlers that touch the unit rely on
 * ApplyUnit having run. Position sends begin after the battle-start sync and pause while the unit
 * is dead, and Dispose removes the subscriptions.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Battle.Attributes;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Core;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Network.Interpolation.Messages;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle
{
    public sealed class NetworkLocalPlayerListener : IInitializable, IDisposable
    {
        /// <summary>
        /// Zenject fills these fields by field injection after construction, so none of them is set
        /// inside the constructor; only the update subscriber arrives as a constructor argument.
        /// </summary>
        [Inject] private readonly IMessageSubscriber _messageSubscriber;
        [Inject] private readonly IMessageNotifier _messageNotifier;
        [Inject] private readonly IMessageSyncNotifier _messageSyncNotifier;
        [Inject] private readonly IWeaponModelFactory _weaponModelFactory;
        [Inject] private readonly IUnitModelFactory _unitModelFactory;
        [Inject] private readonly IAttributesUpdater _attributesUpdater;
        [Inject] private readonly UnitIdMapper _idMapper;
        [Inject] private readonly IDesignSnapshot _designSnapshot;
        /// <summary>
        /// Set by ApplyUnit through an as-cast and null until then; OnFixedUpdate and Dispose test
        /// for that null.
        /// </summary>
        private LocalUnitController _unitController;
        private readonly IUpdateSubscriber _updateSubscriber;
        private LegBaseUnitView _unitView;
        private List<IUnitController> _players;
        /// <summary>
        /// OnFixedUpdate drains this queue one entry per fixed tick at most, and only while the
        /// active weapon reports it can shoot.
        /// </summary>
        private readonly Queue<WeaponShootSync> _weaponShootMessages = new Queue<WeaponShootSync>();

        /// <summary>
        /// Seconds between position sends; the constructor replaces the 0.05 default with the debug
        /// settings value.
        /// </summary>
        private float SyncTime = 0.05f;
        /// <summary>
        /// Deadline on the Time.realtimeSinceStartup clock for the next position send; ApplyUnit
        /// and BattleStarted reset it to now, and each send advances it by SyncTime.
        /// </summary>
        private float _nextUpdate;
        /// <summary>
        /// Gate for OnFixedUpdate, set when the battle-start sync arrives and not cleared anywhere
        /// in this class.
        /// </summary>
        private bool _battleStart;
        private Vector3 _startPosition = Vector3.zero;
        /// <summary>
        /// Stays -1 until ApplyUnit; the sync handlers compare an incoming PlayerId with it to pick
        /// out messages meant for this player.
        /// </summary>
        private int _playerId = -1;
        private NetworkRelevanceScanner _networkRelevanceScanner;
        /// <summary>
        /// True from a restore request until the restore callback reports success, so a failed
        /// restore leaves it true.
        /// </summary>
        private bool _restoreSync = false;
        
        /// <summary>
        /// The fixed-update hook is added here rather than in Initialize, so ticks can arrive
        /// first; OnFixedUpdate returns early until a unit is bound and the battle has started.
        /// </summary>
        public NetworkLocalPlayerListener(IUpdateSubscriber updateSubscriber)
        {
            _updateSubscriber = updateSubscriber;
            updateSubscriber.FixedUpdateEvent += OnFixedUpdate;
            _battleStart = false;
            SyncTime = DebugSettings.Instance.Settings.SyncTime;
        }

        /// <summary>
        /// PickupItemSync is not subscribed here but later in ApplyUnit. The relevance scanner
        /// takes the design-defined UpdatePositionRelevantDistance as its range and shares this
        /// listener's subscriber and notifiers.
        /// </summary>
        public void Initialize() 
        {
            _messageSubscriber.Subscribe<DealDamageSync>(OnDealDamageSync);
            _messageSubscriber.Subscribe<Messages.Domain.Sync.Prewarm.BattleStartedSync>(BattleStarted);
            _messageSubscriber.Subscribe<SelectPositionSync>(OnSelectPosition);
            _messageSubscriber.Subscribe<HitDamageNotify>(OnShootDamageNotify);
            _messageSubscriber.Subscribe<UpdateWeaponAttributes>(OnUpdateWeaponAttributes);
            _messageSubscriber.Subscribe<UpdatePlayerAttributes>(OnUpdatePlayerAttributes);
            
            _messageSubscriber.Subscribe<SuicideSync>(OnSuicide);
            _messageSubscriber.Subscribe<RestorePositionSync>(OnRestorePositionSync);
            
            var range = _designSnapshot.BattleRulesSettings.UpdatePositionRelevantDistance;
            
            _networkRelevanceScanner = new NetworkRelevanceScanner(range, _messageSubscriber, _messageSyncNotifier, _messageNotifier);
        }

        public void ApplyUnit(IUnitController unitController, int playerId) 
        {
            _playerId = playerId;
            
            // The controller must be a LocalUnitController: for any other type the as-cast yields
            // null and the event hookups below throw.
            _unitController = unitController as LocalUnitController;
            // OnFixedUpdate reads transform, TransformContainer and Rigidbody from this view, so
            // the unit's view is expected to be a LegBaseUnitView.
            _unitView = unitController.View as LegBaseUnitView;

            _unitController.WeaponManager.WeaponShootEvent += OnWeaponShoot;
            _unitController.WeaponManager.WeaponSlotSwitchEvent += OnWeaponSlotSwitch;
            _unitController.WeaponManager.AimActivateEvent += OnAimActivateEvent;
            _unitController.WeaponManager.AimDeactivateEvent += OnAimDeactivateEvent;
            _unitController.WeaponManager.ReloadWeaponBeginEvent += OnReloadWeaponBeginEvent;
            _unitController.WeaponManager.ReloadWeaponCancelEvent += OnReloadWeaponCancelEvent;
            _unitController.WeaponManager.ReloadWeaponFinishEvent += OnReloadWeaponFinishEvent;
            _unitController.WeaponManager.NoTargetEvent += OnNoTarget;
            _messageSubscriber.Subscribe<PickupItemSync>(OnPickupItem); 
            // Starts the send schedule at now; BattleStarted resets it again, so the first
            // position goes out on the first fixed tick after the battle starts.
            _nextUpdate = Time.realtimeSinceStartup;
        }
        
        public void Dispose() 
        {
            _messageSubscriber.Unsubscribe<DealDamageSync>(OnDealDamageSync);
            _messageSubscriber.Unsubscribe<Messages.Domain.Sync.Prewarm.BattleStartedSync>(BattleStarted);
            _messageSubscriber.Unsubscribe<SelectPositionSync>(OnSelectPosition);
            _messageSubscriber.Unsubscribe<HitDamageNotify>(OnShootDamageNotify);
            _messageSubscriber.Unsubscribe<UpdateWeaponAttributes>(OnUpdateWeaponAttributes);
            _messageSubscriber.Unsubscribe<UpdatePlayerAttributes>(OnUpdatePlayerAttributes);
            
            _messageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);
            _messageSubscriber.Unsubscribe<SuicideSync>(OnSuicide);
            _messageSubscriber.Unsubscribe<RestorePositionSync>(OnRestorePositionSync);
            _updateSubscriber.FixedUpdateEvent -= OnFixedUpdate;

            // The weapon events were hooked only if ApplyUnit ran, so they are unhooked only then;
            // the relevance scanner is disposed inside this same branch.
            if (_unitController == null)
                return;

            _unitController.WeaponManager.WeaponShootEvent-= OnWeaponShoot;
            _unitController.WeaponManager.WeaponSlotSwitchEvent-= OnWeaponSlotSwitch;
            _unitController.WeaponManager.AimActivateEvent-= OnAimActivateEvent;
            _unitController.WeaponManager.AimDeactivateEvent-= OnAimDeactivateEvent;
            _unitController.WeaponManager.ReloadWeaponBeginEvent -= OnReloadWeaponBeginEvent;
            _unitController.WeaponManager.ReloadWeaponCancelEvent -= OnReloadWeaponCancelEvent;
            _unitController.WeaponManager.ReloadWeaponFinishEvent -= OnReloadWeaponFinishEvent;
            _unitController.WeaponManager.NoTargetEvent -= OnNoTarget;
            if (_networkRelevanceScanner != null)
            {
                _networkRelevanceScanner.Dispose();
            }
        }

        /// <summary>
        /// Runs every physics tick. It updates the relevance scanner, replays at most one queued
        /// shot, and sends a position sample once the SyncTime deadline has passed.
        /// </summary>
        private void OnFixedUpdate(float deltaTime)
        {
            // These conditions gate the scanner update, the shot queue and position sends; a dead
            // player sends nothing more.
            if (_unitController == null || _battleStart == false || !_unitController.Model.IsAlive)
                return;
            
            // The scanner updates on every gated tick, not only on the ticks that send a position.
            _networkRelevanceScanner.Update();
            
            // At most one queued shot is handled per tick; the rest wait for later ticks while
            // CanShoot returns false.
            if (_weaponShootMessages.Count > 0 && _unitController.GetActiveWeapon().CanShoot())
            {
                OnWeaponShootSync(_weaponShootMessages.Dequeue());
            }

            // Deadline not yet reached, so no position is sent on this tick.
            if (_nextUpdate - Time.realtimeSinceStartup > 0)
                return;
            
            var message = _messageNotifier.GetMessage<UpdatePositionNotify>();
                
            message.Position = _unitView.transform.position;
            // Rotation comes from TransformContainer rather than the root transform and is sent as
            // Euler angles.
            message.BodyRotation = _unitView.TransformContainer.rotation.eulerAngles;
            message.Velocity = _unitView.Rigidbody.velocity;
            // Stamped with local real time, the same clock that drives the send deadline.
            message.Time = Time.realtimeSinceStartup;
                
            _messageNotifier.Send(message);

            // Works out to the old deadline plus SyncTime, so lateness does not shift the cadence.
            // With SyncTime 0.05, a deadline of 10.00 and a send at 10.02, the next deadline is
            // 10.05. A send more than SyncTime late leaves the new deadline already past, so sends
            // repeat on consecutive ticks until the schedule catches up.
            _nextUpdate = Time.realtimeSinceStartup + SyncTime + (_nextUpdate - Time.realtimeSinceStartup);
        }

         /// <summary>
         /// Applies server-sent attributes to the local unit model only when the message names this
         /// player.
         /// </summary>
         private void OnUpdatePlayerAttributes(UpdatePlayerAttributes updatePlayerAttributes)
        {
            if (updatePlayerAttributes.PlayerId == _playerId)
            {
                _unitModelFactory.FillAttributes(_unitController.Model, updatePlayerAttributes.Attributes);
            }
        }
        
        private void OnWeaponShootSync(WeaponShootSync weaponShootSync)
        {
            if (weaponShootSync.PlayerId == _playerId)
            {
                Debug.LogError("On Weapon Shoot sync");
            }
        }

        /// <summary>
        /// Forwards a hit as DealDamageNotify only when the local unit fired it, by reference
        /// comparison with the bound controller, and copies every damage field unchanged; hits by
        /// other shooters are ignored.
        /// </summary>
        private void OnShootDamageNotify(HitDamageNotify hitDamageNotify) 
        {
            if (hitDamageNotify.Shooter == _unitController)
            {
                var message = _messageNotifier.GetMessage<DealDamageNotify>();
                
                message.Shooter = hitDamageNotify.Shooter;
                message.Target = hitDamageNotify.Target;
                message.EnhancedFactor = hitDamageNotify.EnhancedFactor;
                message.HitType = hitDamageNotify.HitType;
                message.WeaponRuntimeId = hitDamageNotify.WeaponRuntimeId;
                message.DamageFactor = hitDamageNotify.DamageFactor;

                _messageNotifier.Send(message);
            }
        }
        
        /// <summary>
        /// Moves the local view to the spawn point chosen for this player: the position goes on
        /// Transform and the rotation on MoveTransform.
        /// </summary>
        private void OnSelectPosition(SelectPositionSync selectPosition)
        {
            if (_playerId == selectPosition.PlayerId)
            {
                _startPosition = selectPosition.Position;
                _unitController.View.Transform.position = _startPosition;
                _unitController.View.MoveTransform.eulerAngles = selectPosition.Rotation;
            }
        }
        
        /// <summary>
        /// Opens the OnFixedUpdate gate and restarts the send schedule, so a position goes out on
        /// the next tick. The scanner receives whatever controller is bound at this moment, which
        /// is null if ApplyUnit has not run.
        /// </summary>
        private void BattleStarted(Messages.Domain.Sync.Prewarm.BattleStartedSync battleStartedSync)
        {
            Debug.Log("Battle start sync come");
            _battleStart = true;
            _nextUpdate = Time.realtimeSinceStartup;
            
            _networkRelevanceScanner.InitPlayer(_idMapper, _unitController);
        }
        
        /// <summary>
        /// Relays the server's damage result through the sync notifier as a health interpolation
        /// message, only for shots fired by the local unit; HealthLeft becomes the message's
        /// Health.
        /// </summary>
        private void OnDealDamageSync(DealDamageSync dealDamageSync)
        {
            if (dealDamageSync.Shooter == _unitController)
            {
                var message = _messageSyncNotifier.GetMessage<UpdateHealthInterpolation>();

                message.Health = dealDamageSync.HealthLeft;
                message.PlayerId = dealDamageSync.PlayerId;
                message.Target = dealDamageSync.Target;
                message.Time = dealDamageSync.Time;

                _messageSyncNotifier.Send(message);
            }
        }
        
        /// <summary>
        /// Runs the shot on the local controller first, then sends the shooter, target and
        /// direction; the target can be null.
        /// </summary>
        private void OnWeaponShoot(WeaponShootData data) 
        {
            _unitController.Shoot(data);

            var message = _messageNotifier.GetMessage<WeaponShootNotify>();

            message.Shooter = _unitController;
            message.Target = data.Target;
            message.Direction = data.Direction;
            
            _messageNotifier.Send(message);
        }
        
        /// <summary>
        /// Sends the newly selected slot, then recalculates the unit's attributes for this player
        /// id.
        /// </summary>
        private void OnWeaponSlotSwitch(int slotIndex) 
        {
            var message = _messageNotifier.GetMessage<SelectWeaponSlotNotify>();
            message.Slot = slotIndex;
            _messageNotifier.Send(message);
            _attributesUpdater.RecalculateAttributes(_unitController, _playerId);
        }
        
        /// <summary>
        /// Precondition: RuntimeId must name a weapon in the local unit's inventory, because the
        /// lookup result is used directly.
        /// </summary>
        private void OnUpdateWeaponAttributes(UpdateWeaponAttributes updateWeaponAttributes) 
        {
            if(_playerId == updateWeaponAttributes.PlayerId)
            {
                var weapon = _unitController.Inventory.GetWeaponByRuntimeId(updateWeaponAttributes.RuntimeId);
                _weaponModelFactory.FillAttributesInfo(weapon.WeaponModel, updateWeaponAttributes.Attributes);
            }
        }

        /// <summary>
        /// A pickup by this player triggers an attribute recalculation; pickups by other players
        /// are ignored.
        /// </summary>
        private void OnPickupItem(PickupItemSync pickupArmorSync) 
        {
            if (_playerId == pickupArmorSync.PlayerId)
            {
                _attributesUpdater.RecalculateAttributes(_unitController, _playerId);
            }
        }
        
        /// <summary>
        /// Sets local health to zero for any SuicideSync; no field of the message is read.
        /// </summary>
        private void OnSuicide(SuicideSync suicideSync) 
        {
            _unitController.Model.ChangeHealth(0);
        }
        
        /// <summary>
        /// Carries the aiming weapon's AimMoveEffect; deactivation sends the same value plus
        /// whether aiming ended because of a shot.
        /// </summary>
        private void OnAimActivateEvent(IWeaponController weaponController)
        {
            var message = _messageNotifier.GetMessage<AimActivateNotify>();
            message.MoveEffect = weaponController.WeaponModel.AimMoveEffect;
            
            _messageNotifier.Send(message);
        }
        
        private void OnAimDeactivateEvent(IWeaponController weaponController, bool afterShoot)
        {
            var message = _messageNotifier.GetMessage<AimDeactivateNotify>();
            message.MoveEffect = weaponController.WeaponModel.AimMoveEffect;
            message.AfterShoot = afterShoot;
            
            _messageNotifier.Send(message);
        }
        
        /// <summary>
        /// Reload begin, cancel and finish each send the local controller reference, and finish
        /// also carries the ammo count reported by the weapon manager.
        /// </summary>
        private void OnReloadWeaponBeginEvent()
        {
            var message = _messageNotifier.GetMessage<ReloadWeaponBeginNotify>();
            message.UnitController = _unitController;
            
            _messageNotifier.Send(message);
        }
        
        private void OnReloadWeaponCancelEvent()
        {
            var message = _messageNotifier.GetMessage<ReloadWeaponCancelNotify>();
            message.UnitController = _unitController;
            
            _messageNotifier.Send(message);
        }
        
        private void OnReloadWeaponFinishEvent(int ammoCount)
        {
            var message = _messageNotifier.GetMessage<ReloadWeaponFinishNotify>();
            message.UnitController = _unitController;
            message.AmmoCount = ammoCount;
            
            _messageNotifier.Send(message);
        }
        
        /// <summary>
        /// Reports that the weapon manager found no target, tagged with the local controller.
        /// </summary>
        private void OnNoTarget()
        {
            var message = _messageNotifier.GetMessage<NoTargetNotify>();
            message.UnitController = _unitController;
            
            _messageNotifier.Send(message);
        }

        /// <summary>
        /// Hands the server position and the message's Time to the control strategy, which takes
        /// that Time as its latency argument and calls OnRestoreFinished when it is done.
        /// </summary>
        private void OnRestorePositionSync(RestorePositionSync restorePositionSync)
        {
            _restoreSync = true;
            var localLatency = restorePositionSync.Time;
            _unitController.ControlStrategy.RestorePlayerPosition(restorePositionSync.Position, localLatency, OnRestoreFinished);
        }

        /// <summary>
        /// Success clears the restore flag and failure keeps it set.
        /// </summary>
        private void OnRestoreFinished(bool success)
        {
            _restoreSync = !success;
        }
    }
}
