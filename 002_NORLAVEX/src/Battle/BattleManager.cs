/*
 * Builds the battle from server syncs: a CreatePlayerSync becomes a CreateUnitSignal carrying a
 * UnitProfile, and CreateUnit turns a profile into a configured unit. Every unit created and every
 * target added reaches the local unit's target manager through RefillTarget, whichever arrives
 * first. CreateBattleCamera has to run before the local unit is created, because CreateUnit
 * initialises the camera on it. A flag keeps the battle-end subscription single.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Battle.Targeting.Aiming;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.Attributes;
using NORLAVEX.Core;
using NORLAVEX.Core.Camera;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Installer;
using NORLAVEX.Lobby.Loading.LoadingRules;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Targets;
using NORLAVEX.UI.Game.ToastNotification;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace NORLAVEX.Battle
{
    /// <summary>
    /// Runs the battle scene: turns each player snapshot from the server into a unit creation
    /// request, builds the units, each with a health bar on its info view (the local one also gets
    /// the camera, the target selection, the network listener and the toasts; every other one is
    /// a target of the local one), reports other players' shots, and at the end of the battle goes back to
    /// the lobby unless that is switched off.
    /// </summary>
    public class BattleManager : IBattleManager, IInitializable, IDisposable
    {
        [Inject, UsedImplicitly] private readonly IBattleFactory _battleFactory;
        [Inject, UsedImplicitly] private readonly UnitBuilder _unitBuilder;
        [Inject, UsedImplicitly] private readonly IUnitModelFactory _unitModelFactory;
        [Inject, UsedImplicitly] private readonly IWeaponFactory _weaponFactory;
        [Inject, UsedImplicitly] private readonly IWeaponModelFactory _weaponModelFactory;
        [Inject, UsedImplicitly] private readonly ITargetFactory _targetFactory;
        [Inject, UsedImplicitly] private readonly IUiFactory _uiFactory;
        [Inject, UsedImplicitly] private readonly IEmojiFactory _emojiFactory;
        [Inject, UsedImplicitly] private readonly IUpdateSubscriber _updateSubscriber;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private readonly NetworkLocalPlayerListener _localPlayerListener;
        [Inject, UsedImplicitly] private readonly IToastNotificationListener _toastNotificationListener;
        [Inject, UsedImplicitly] private readonly ZenjectSceneLoader _sceneLoader;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        /// <summary>
        /// Info views of every non-local unit plus targets added through AddTarget; the whole list
        /// goes to the local unit's target manager on each change.
        /// </summary>
        private readonly List<ITargetSelectableView> _targets = new List<ITargetSelectableView>();
        /// <summary>
        /// Whether LoadLobby is subscribed to BattleEndSignal, so repeated calls with the same
        /// value do nothing.
        /// </summary>
        private bool _battleEndSubscribed;

        public event Action<Vector3> WeaponShootEvent;

        public ITopDownCamera BattleCamera { get; private set; }

        /// <summary>
        /// Stays -1 until the local unit is created, so until then OnWeaponShoot reports every
        /// shot.
        /// </summary>
        public int PlayerId { get; private set; } = -1;

        public IUnitController PlayerUnitController { get; private set; }

        public void Initialize()
        {
            _messageSubscriber.Subscribe<CreatePlayerSync>(OnCreatePlayer);
            _messageSubscriber.Subscribe<WeaponShootSync>(OnWeaponShoot);
            // Goes through the flag method so a later SetBattleEndSubscribe(true) does not add a
            // second handler.
            SetBattleEndSubscribe(true);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<CreatePlayerSync>(OnCreatePlayer);
            _messageSubscriber.Unsubscribe<WeaponShootSync>(OnWeaponShoot);
            SetBattleEndSubscribe(false);
        }

        public void CreateBattleCamera()
        {
            BattleCamera = _battleFactory.CreateBattleCamera();
        }

        public void CreateUnit(UnitProfile unitProfile, bool isPlayer)
        {
            // A skin id with no match gives a null skin and so a null asset name for the builder.
            var skin = _designSnapshot.Skins.Find(s => s.Id == unitProfile.SkinId);
            var unit = _unitBuilder.CreateUnit(unitProfile.PlayerId, unitProfile.Name, isPlayer, skin?.AssetName,
                unitProfile.ActiveKit);

            unit.View.Transform.position = unitProfile.Position;
            unit.View.MoveTransform.eulerAngles = unitProfile.Rotation;

            if (unitProfile.UnitAttributes != null)
            {
                // Server attributes fill the model only when sent; otherwise the model keeps what
                // the builder gave it.
                _unitModelFactory.FillAttributes(unit.Model, unitProfile.UnitAttributes);
            }

            unit.Model.Health.Value = unitProfile.Health;
            // Only the local unit gets a new info view here; other units keep the one they have,
            // which the else branch casts to ITargetSelectableView, so it must implement that or
            // the cast throws.
            if (isPlayer)
            {
                unit.ApplyInfoView(_uiFactory.CreateInfoView());
            }

            // Every unit, local or not, gets a health slider on its info view, with the debug
            // health-bar setting passed on.
            var healthSlider = _uiFactory.CreateHealthSlider();
            healthSlider.ApplyDestroyable(unit, Network.DebugSettings.Instance.Settings.EnableHealthBar);
            unit.InfoView.AddElement(healthSlider.Transform);
            if (Network.DebugSettings.Instance.EnableEmoji)
            {
                unit.View.EmojiIconPresenter = _emojiFactory.CreateEmojiIcon();
                unit.InfoView.AddElement(unit.View.EmojiIconPresenter.transform);
            }

            unit.Model.Outfits = unitProfile.Outfits;
            unit.Model.Upgrades = unitProfile.Upgrades;

            // Only the local unit gets a target manager that picks targets; others get an empty
            // one. This must precede SetWeapons, which hands unit.TargetManager to each
            // AimController.
            unit.TargetManager = isPlayer
                ? _targetFactory.CreateTargetManager(unit.Target, _updateSubscriber)
                : _targetFactory.CreateEmptyTargetManager(unit.Target, _updateSubscriber);

            FillInventory(unit, unitProfile.Inventory);
            // When FromDesign gives null, the unit's current backpack is left as it is.
            var backpack = Inventory.Backpack.FromDesign(_designSnapshot, unitProfile.BackpackId);
            if (backpack != null)
            {
                unit.Inventory.Backpack.Value = backpack;
            }

            SetWeapons(unit, unitProfile.Weapons);

            if (isPlayer)
            {
                PlayerId = unitProfile.PlayerId;
                PlayerUnitController = unit;
                // Needs BattleCamera from CreateBattleCamera; without that call this line throws a
                // NullReferenceException.
                BattleCamera.Init(unit.View.CameraTarget, _designSnapshot.ClientCameraSettings);
                _localPlayerListener.ApplyUnit(unit, unitProfile.PlayerId);
                _toastNotificationListener.ApplyUnitController(unit, unitProfile.PlayerId);
            }
            else
            {
                _targets.Add((ITargetSelectableView) unit.InfoView);
            }

            // Runs for every unit, so units created before the local one wait in _targets and are
            // delivered once PlayerUnitController is set; before that the null check skips it.
            PlayerUnitController?.TargetManager.RefillTarget(_targets);
        }

        public void AddTarget(ITargetSelectableView target)
        {
            // Extra targets join the same list and are refilled at once if the local unit exists.
            _targets.Add(target);
            PlayerUnitController?.TargetManager.RefillTarget(_targets);
        }

        public void SetBattleEndSubscribe(bool subscribe)
        {
            // Same state as before means nothing to do, which keeps LoadLobby from being
            // subscribed twice.
            if (subscribe == _battleEndSubscribed)
            {
                return;
            }

            _battleEndSubscribed = subscribe;
            if (subscribe)
            {
                _signalBus.Subscribe<BattleEndSignal>(LoadLobby);
            }
            else
            {
                _signalBus.TryUnsubscribe<BattleEndSignal>(LoadLobby);
            }
        }

        /// <summary>
        /// Ammo and accessories from the snapshot go into the unit's inventory.
        /// </summary>
        private static void FillInventory(IUnitController unit, IInventoryInfo inventory)
        {
            // A profile without inventory leaves the unit's inventory as the builder made it.
            if (inventory == null)
            {
                return;
            }

            if (inventory.Ammo != null)
            {
                foreach (var ammo in inventory.Ammo)
                {
                    unit.Inventory.PutAmmo(ammo.Key, ammo.Value);
                }
            }

            if (inventory.Accessories != null)
            {
                foreach (var accessory in inventory.Accessories.Where(a => a != null))
                {
                    unit.Inventory.Accessories.Put(accessory);
                }
            }
        }

        /// <summary>
        /// One weapon per slot, in snapshot order, each aimed through the unit's target manager;
        /// attributes sent by the server replace the computed ones.
        /// </summary>
        private void SetWeapons(IUnitController unit, IWeaponInfo[] weapons)
        {
            if (weapons == null)
            {
                return;
            }

            // The array index is the slot, so a null entry leaves its slot unset instead of
            // shifting later weapons: [A, null, B] fills slots 0 and 2.
            for (var slot = 0; slot < weapons.Length; slot++)
            {
                var info = weapons[slot];
                if (info == null)
                {
                    continue;
                }

                var weapon = _weaponFactory.GetWeapon(info.DesignId, info.RuntimeId, info.ChargedAmmo, unit);
                if (info.Attributes != null)
                {
                    // Runs before the AimController below is built, so it reads the model after
                    // the server's attributes are filled in.
                    _weaponModelFactory.FillAttributesInfo(weapon.WeaponModel, info.Attributes);
                }

                // Each weapon gets its own aim controller over the unit's shared target and target
                // manager.
                var aim = new AimController(unit.Target, unit.TargetManager, weapon.WeaponModel.DelayBeforeShoot);
                unit.SetWeapon(slot, weapon, aim, info.Active);
            }
        }

        private void OnCreatePlayer(CreatePlayerSync message)
        {
            // The unit is not built here; the sync is repackaged as a CreateUnitSignal, and
            // BackpackId falls back to 0 when the sync has no backpack.
            _signalBus.Fire(new CreateUnitSignal
            {
                UnitProfile = new UnitProfile
                {
                    PlayerId = message.PlayerId,
                    CharacterId = message.CharacterId,
                    Name = message.Name,
                    TeamId = message.TeamId,
                    SkinId = message.SkinId,
                    Health = message.CurrentHealth,
                    Position = message.Position,
                    Rotation = message.Rotation,
                    Weapons = message.Weapon,
                    Outfits = message.Outfits,
                    Upgrades = message.Upgrades,
                    ActiveKit = message.ActiveKit,
                    Inventory = message.Inventory,
                    BackpackId = message.Backpack?.DesignId ?? 0,
                    UnitAttributes = message.UnitAttributes
                }
            });
        }

        private void OnWeaponShoot(WeaponShootSync message)
        {
            // Shots of the local player are not reported; listeners get only the shooter position
            // of other players.
            if (message.PlayerId != PlayerId)
            {
                WeaponShootEvent?.Invoke(message.ShooterPosition);
            }
        }

        public void LoadLobby()
        {
            // Unsubscribing first means a further BattleEndSignal during the load does not start a
            // second scene load.
            SetBattleEndSubscribe(false);
            // Single mode replaces the battle scene with the transition scene, and only
            // TransitionLoadingInstaller receives the SingleLoadRule for the Lobby scene.
            _sceneLoader.LoadScene("TransitionLoading", LoadSceneMode.Single, container =>
            {
                container.BindInterfacesAndSelfTo<SingleLoadRule>()
                    .FromInstance(new SingleLoadRule("Lobby"))
                    .WhenInjectedInto<TransitionLoadingInstaller>();
            });
        }
    }
}
