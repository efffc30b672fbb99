/*
 * Assembles a finished unit for one player on top of the unit factory. A local unit gets player
 * controls, a move-direction marker, pickups, audio following, accessories, a scene object scanner
 * and, when a debug flag is set, an emoji view. A network unit gets network control, a target
 * selection view with a spectator counter, and accessories. Both kinds get a model flag for local
 * or not and a destroyable registration. CreateUnit then names the unit, creates its kit behaviour
 * and fires UnitCreatedSignal. Control strategies and kit behaviours collect in one list that
 * Dispose disposes and empties.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using SolmeVex.Audio;
using Torderia.Messaging.Protocol.Dto;
using NORLAVEX.Battle.Accessories.Factories;
using NORLAVEX.Battle.Controls;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.ControlHandler;
using NORLAVEX.Battle.Unit.Kits;
using NORLAVEX.Controls;
using NORLAVEX.Core;
using NORLAVEX.UI.Game;
using NORLAVEX.UI.Game.HUD;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Factory
{
    public class UnitBuilder : IDisposable
    {
        [Inject][UsedImplicitly]
        private readonly DiContainer _container;

        [Inject][UsedImplicitly]
        private readonly IUpdateSubscriber _updateSubscriber;

        [Inject][UsedImplicitly]
        private readonly IDestroyableManager _destroyableManager;

        [Inject][UsedImplicitly]
        private readonly IPickupManager _pickupManager;

        [Inject][UsedImplicitly]
        private readonly ITargetFactory _targetFactory;

        [Inject][UsedImplicitly]
        private readonly IUnitFactory _unitFactory;

        [Inject][UsedImplicitly]
        private readonly IControlFactory _controlFactory;

        [Inject][UsedImplicitly]
        private readonly IEmojiFactory _emojiFactory;
        
        [Inject][UsedImplicitly]
        private readonly IBattleFactory _battleFactory;

        [Inject][UsedImplicitly]
        private readonly IUiFactory _uiFactory;

        [Inject][UsedImplicitly]
        private readonly IControlHandlersFactory _controlHandlersFactory;

        [Inject][UsedImplicitly]
        private readonly IKitApplyBehaviourFactory _kitApplyBehaviourFactory;

        [Inject][UsedImplicitly]
        private readonly IAccessoryFactory _accessoryFactory;

        [Inject][UsedImplicitly]
        private readonly SignalBus _signalBus;

        /// <summary>
        /// Objects this builder owns until Dispose: kit behaviours and control strategies for both
        /// local and network units.
        /// </summary>
        private readonly List<IDisposable> _disposables;

        public UnitBuilder()
        {
            _disposables = new List<IDisposable>();
        }

        public IUnitController CreateUnit(int playerId, string name, bool local, string assetName, ActiveKit activeKit)
        {
            IUnitController unitController = null;

            if (local)
            {
                unitController = CreatePlayerUnit(playerId, assetName);

                // AddComponent bypasses Zenject, so the scanner's injected members are filled by
                // the explicit Inject call.
                var sceneObjectScanner = unitController.View.TransformContainer.gameObject.AddComponent<SceneObjectScanner>();
                _container.Inject(sceneObjectScanner);
            }
            else
            {
                unitController = CreateNetworkUnit(playerId, name, assetName);
            }

            // The network path has already used name for its target view. The model itself only
            // receives the name here.
            unitController.Model.Name = name;

            var behaviour = _kitApplyBehaviourFactory.Create(unitController, playerId, activeKit);
            // Kept so Dispose releases the kit behaviour together with the controls.
            _disposables.Add(behaviour);

            // Fired last, so listeners see a named unit whose kit behaviour already exists.
            _signalBus.Fire(new UnitCreatedSignal
            {
                PlayerId = playerId,
                UnitController = unitController
            });
            
            return unitController;
        }

        public void Dispose()
        {
            // Null entries are skipped. The list is cleared afterwards, so a second Dispose
            // disposes nothing again.
            for (var i = 0; i < _disposables.Count; i++)
            {
                if (_disposables[i] != null)
                {
                    _disposables[i].Dispose();
                }
            }

            _disposables.Clear();
        }

        private IUnitController CreatePlayerUnit(int playerId, string assetName)
        {
            // The control type is read from the static PlayerControls.ControlType when the unit is
            // built.
            var controlTypeType = PlayerControls.ControlType;
            var unitController = CreateUnitController(true, assetName);
            var moveDirection = _battleFactory.CreateMoveDirection();
            // The marker becomes a sibling of the transform container at zero local offset.
            // InitFollow then makes it track the container.
            moveDirection.transform.parent = unitController.View.TransformContainer.parent;
            moveDirection.transform.localPosition = Vector3.zero;
            moveDirection.InitFollow(unitController.View.TransformContainer);
            ApplyControl(unitController, controlTypeType, playerId);
            _pickupManager.Init(unitController);

            // The audio listener follow target is a static. Each new local unit replaces the
            // previous target.
            AudioManager.FollowTransform = unitController.View.Transform;
            _accessoryFactory.CreateAccessoryManager(unitController, isPlayerControlled: true);

            // The emoji view is created only when the debug settings enable it.
            if (Battle.Network.DebugSettings.Instance.EnableEmoji)
            {
                _emojiFactory.CreateEmojiView();
            }
            return unitController;
        }


        private IUnitController CreateNetworkUnit(int playerId, string name, string assetName)
        {
            var control = _controlFactory.Create(playerId, ControlType.Network);

            // The network control is registered for disposal as soon as it exists, before the
            // controller is built.
            _disposables.Add(control);
            // Network handlers are built from the control alone, without the move-speed value that
            // player handlers receive.
            var controlHandlerList = _controlHandlersFactory.CreateNetworkHandlers(control);
            var unitController = CreateUnitController(false, assetName);
            unitController.ApplyControl(control, controlHandlerList);

            var targetSelectableView = _targetFactory.CreateTargetSelectableView(unitController.Target, name);
            unitController.ApplyInfoView(targetSelectableView);

            var playerId_spectatorCounter = _uiFactory.CreateSpectatorCounter();
            // The counter is initialised with false, then attached as an element of the unit's
            // target view.
            playerId_spectatorCounter.Init(playerId, false);
            targetSelectableView.AddElement(playerId_spectatorCounter.Transform);
            _accessoryFactory.CreateAccessoryManager(unitController, isPlayerControlled: false);

            return unitController;
        }

        private IUnitController CreateUnitController(bool local, string assetName)
        {
            var unitController = _unitFactory.CreateUnit(local, assetName);
            // IsPlayer mirrors local, so every network unit built here has IsPlayer false.
            unitController.Model.IsPlayer = local;

            if (local)
            {
                var pointer = _battleFactory.CreatePointer();
                unitController.AddWeaponPointer(pointer);
            }
            else
            {
                // Kinematic with no interpolation and no collider physic material, so physics
                // forces and friction do not move a remote unit.
                unitController.View.Rigidbody.isKinematic = true;
                unitController.View.Rigidbody.interpolation = RigidbodyInterpolation.None;
                unitController.View.Transform.GetComponent<CapsuleCollider>().material = null;
            }
         
            // Local and network units are both registered as destroyables, keyed by the view
            // transform.
            _destroyableManager.RegisterDestroyable(unitController.View.Transform, unitController);

            return unitController;
        }

        private void ApplyControl(IUnitController unitController, ControlType controlType, int playerId)
        {
            var controlStrategy = _controlFactory.Create(playerId, controlType);
            // The handlers receive the model's MoveSpeed.Value as it stands right after
            // CreateUnitController. Later changes to the attribute are not passed through this
            // call.
            var controlHandler = _controlHandlersFactory.CreateHandlers(controlStrategy,
                unitController.Model.MoveSpeed.Value
                );
            unitController.ApplyControl(controlStrategy, controlHandler);
            _disposables.Add(controlStrategy);
        }
    }
}
