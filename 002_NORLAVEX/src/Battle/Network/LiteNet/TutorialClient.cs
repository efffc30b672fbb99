/*
 * Runs an offline battle for the tutorial on top of OfflineClient, reusing its simulated server,
 * id mapper and message notifier. CreatePlayers builds the local player with fixed weapons and
 * reduced health, creates the scene and hooks reload events. StartGame then only raises
 * BattleStartAction. Public helpers spawn weapons, bots and gas barrels, look up units by id, hide
 * minimap markers and finish the battle, with every spawn sent out as a sync message the rest of
 * the battle code receives.
 */
using Design.Model.Enums;
using JetBrains.Annotations;
using System;
using System.Linq;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Minimap;
using NORLAVEX.Battle.Minimap.Marker;
using NORLAVEX.Battle.Network.LiteNet.Converters;
using NORLAVEX.Battle.Pointers;
using NORLAVEX.Battle.Safezone;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Battle.Statistics;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Core;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.DesignModel;
using NORLAVEX.Tutorial.Battle;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Network.LiteNet
{
    public class TutorialClient : OfflineClient
    {
        public event Action BattleStartAction;

        /// <summary>
        /// Zenject fills these fields after construction, so they are still null inside the
        /// constructor and can only be used from later calls.
        /// </summary>
        [Inject, UsedImplicitly] private Mapping.DestroyableIdMapper _destroyableIdMapper;
        [Inject, UsedImplicitly] private SafezoneManager           _safezoneManager;
        [Inject, UsedImplicitly] private PickupManager             _pickupManager;
        [Inject, UsedImplicitly] private ViewFacade               _viewFacade;
        [Inject, UsedImplicitly] private ViewManager              _viewManager;
        [Inject, UsedImplicitly] private ShootPointerController   _shootPointerController;
        [Inject, UsedImplicitly] private GameStatisticsService     _gameStatisticsService;
        [Inject, UsedImplicitly] private IDesignSnapshot           _designSnapshot;
        [Inject, UsedImplicitly] private IMinimapController        _minimapController;

        public SafezoneManager        SafezoneManager        => _safezoneManager;
        public PickupManager          PickupManager          => _pickupManager;
        public ViewManager            ViewManager            => _viewManager;
        public GameStatisticsService  GameStatisticsService  => _gameStatisticsService;
        public LocalUnitController    LocalPlayer            => _unit as LocalUnitController;
        public IMessageSubscriber     MessageSubscriber      { get; }

        /// <summary>
        /// Set in CreatePlayers and read by input handling and LocalPlayer; it is null until then.
        /// </summary>
        private IUnitController _unit;
        /// <summary>
        /// Stays -1 until CreatePlayers copies the simulation's local player id.
        /// </summary>
        private int _playerId = -1;

        /// <summary>
        /// Matched against weapon AssetName in CreatePlayers to pick the local player's second and
        /// first weapon.
        /// </summary>
        private const string ColtAssetName = "wp_PS02";
        private const string AkAssetName   = "wp_AR01";

        public TutorialClient(
            SignalBus signalBus,
            IMessageSubscriber messageSubscriber,
            IMessageSyncNotifier messageSyncNotifier) : base(
            signalBus, messageSyncNotifier)
        {
            MessageSubscriber = messageSubscriber;
        }

        public void CreateWeaponOnScene(Torderia.Messaging.Protocol.Dto.Weapon weaponDto)
        {
            // The weapon is announced through a SceneObjectSpawnSync, the same message that
            // carries scene spawns, tagged with the simulation's scene id.
            SceneObjectSpawnSync sceneObjectSpawnSync = GetMessage<SceneObjectSpawnSync>();
            WeaponModel weapon = new WeaponModel(
                weaponDto,
                ServerSimulation.SceneId);

            sceneObjectSpawnSync.SceneObjects.Add(weapon);
            Notify(sceneObjectSpawnSync);
        }

        /// <summary>
        /// Spawns a bot at (1000, 0, 0) with the given health and returns its new runtime id. Each
        /// weapon slot gets the first design weapon of the requested category, or the default if
        /// none matches.
        /// </summary>
        public int CreateBot(int health, WeaponCategory first = WeaponCategory.AssaultRifle, WeaponCategory second = WeaponCategory.Pistol)
        {
            int runtimeId = ServerSimulation.GetNewRuntimeId();
            OfflineCharacterInitialSettings offlineCharaterSettings = CreateOfflineCharaterSettings(runtimeId);
            offlineCharaterSettings.Position = new Vector3(1000, 0, 0);
            offlineCharaterSettings.InitialHealth = health;
            offlineCharaterSettings.FirstWeapon = DesignSnapshot.Weapons.FirstOrDefault(weapon => weapon.Category == first);
            offlineCharaterSettings.SecondWeapon = DesignSnapshot.Weapons.FirstOrDefault(weapon => weapon.Category == second);
            // Passes false where CreatePlayers passes true for the local player.
            AddPlayer(offlineCharaterSettings, false);
            return runtimeId;
        }

        public override int CreateGasBarrel(Vector3 position)
        {
            int runtimeId = ServerSimulation.GetNewRuntimeId();
            var res                = MessageSyncNotifier.GetMessage<InteractiveSpawnSync>();
            // The barrel always gets the largest possible int health and the first interactive
            // object in the design data.
            res.CurrentHealth      = int.MaxValue;
            res.Position           = position;
            res.RuntimeId          = runtimeId;
            res.DesignId           = DesignSnapshot.InteractiveObjects.FirstOrDefault().Id;
            // Unlike CreateWeaponOnScene, this goes straight through MessageSyncNotifier instead
            // of Notify.
            MessageSyncNotifier.Send(res);
            return runtimeId;
        }

        public IDestroyableController GetDestroyable(int playerId)
        {
            return _destroyableIdMapper.GetItem(playerId);
        }

        public IUnitController GetUnitController(int playerId)
        {
            // Units come from the base client's IdMapper, while GetDestroyable uses the separate
            // destroyable mapper.
            return IdMapper.GetItem(playerId);
        }

        public int GetUnitId(IUnitController player)
        {
            return IdMapper.GetId(player);
        }

        public void DeactivateMinimapMarker(int runtimeId)
        {
            // Only the first marker with a matching runtime id is hidden; if none match, nothing
            // changes.
            foreach (MinimapMarker marker in _minimapController.KitsMarkers)
            {
                if (marker.SceneObjectModel.RuntimeId == runtimeId)
                {
                    marker.gameObject.SetActive(false);
                    return;
                }
            }
        }

        public void FinishBattle(BattleFinishModel model)
        {
            ServerSimulation.FinishBattle(model);
        }

        protected override void StartGame()
        {
            // The base start behavior is not called; only subscribers of BattleStartAction are
            // told, and having none is allowed.
            BattleStartAction?.Invoke();
        }

        protected override void CreatePlayers()
        {
            // Must come first, because the settings, the IdMapper lookup and the attribute update
            // all use this id.
            _playerId = ServerSimulation.LocalPlayerId;
          
            var colt = DesignSnapshot.Weapons.FirstOrDefault(weapon => weapon.AssetName == ColtAssetName);
            var ak = DesignSnapshot.Weapons.FirstOrDefault(weapon => weapon.AssetName == AkAssetName);

            // Health is read from the design attribute list and reduced below: 100 becomes 75, and
            // 99 becomes 74 because the cast truncates 74.25.
            var playerHealth = (int)DesignSnapshot.CharacterInitialSettings.Attributes
                .FirstOrDefault(attribute => attribute.Type == CharacterAttributeType.Health).Value;
            OfflineCharacterInitialSettings offlineCharaterSettings = CreateOfflineCharaterSettings(_playerId);
            offlineCharaterSettings.Name = "LocalPlayer";
            // The basic tutorial sets ActiveWeapon to 1 and gives the second weapon 100 rounds in
            // its holder.
            if (TutorialManager.IsBasicTutorial)
            {
                offlineCharaterSettings.ActiveWeapon = 1;
                offlineCharaterSettings.HolderAmmoSecondWeapon = 100;
            }
            offlineCharaterSettings.FirstWeapon = ak;
            offlineCharaterSettings.SecondWeapon = colt;
            offlineCharaterSettings.InitialHealth = (int)(playerHealth * 0.75f);
            // GameObject.Find returns null when the path is missing, and reading transform then
            // throws.
            offlineCharaterSettings.Position = GameObject.Find("TutorialLogic/SpawnPoints/Player").transform.position;
            AddPlayer(offlineCharaterSettings, true);
            // The unit exists only after AddPlayer, so it is fetched right after that call and
            // then has its attributes recalculated.
            _unit = IdMapper.GetItem(_playerId);
            AttributesUpdater.RecalculateAttributes(_unit, _playerId);
            ServerSimulation.CreateScene();
            // LocalPlayer casts _unit to LocalUnitController, so this subscription needs that cast
            // to succeed.
            LocalPlayer.WeaponManager.ReloadWeaponFinishEvent += OnReloadWeaponFinish;
        }

        protected override void OnMovePlayers(float deltaSyncTime)
        {
            
        }

        protected override void OnUserInput()
        {
            // GetKeyDown is true only in the frame a key goes down, so A and D switch base move
            // speed between 3 and 5 once per press.
            if (UnityEngine.Input.GetKeyDown(KeyCode.A))
            {
                _unit.Model.MoveSpeed.SetBaseValue(3);
            }
            if (UnityEngine.Input.GetKeyDown(KeyCode.D))
            {
                _unit.Model.MoveSpeed.SetBaseValue(5);
            }
        }

        /// <summary>
        /// After each finished reload, every ammo type in the design data is put into the inventory
        /// with its InventoryLimit as the amount.
        /// </summary>
        private void OnReloadWeaponFinish(int count)
        {
            for (int i = 0; i < _designSnapshot.Ammos.Count; i++)
            {
                LocalPlayer.Inventory.PutAmmo(_designSnapshot.Ammos[i].Id, _designSnapshot.Ammos[i].InventoryLimit);
            }
        }
    }
}
