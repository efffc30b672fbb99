using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Battle.Attributes;
using NORLAVEX.Battle.Developer;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Proxy;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.Attributes;
using NORLAVEX.Battle.Weapon.DTO;
using Design.Model.Unity.Attributes;
using NORLAVEX.DesignModel;
using NORLAVEX.Network.Domain;
using NORLAVEX.Services;
using UniRx;
using UnityEngine;
using Zenject;
using Vector3 = UnityEngine.Vector3;
using GameObject = UnityEngine.GameObject;

namespace NORLAVEX.Battle.Network.LiteNet
{
    public abstract class OfflineClient : IClient, IDisposable, IFixedTickable
    {
        /// <summary>
        /// Describes one character to spawn. CreatePlayer turns it into a CreatePlayerSync, and
        /// AddPlayer also uses its Position.
        /// </summary>
        public class OfflineCharacterInitialSettings
        {
            public Design.Model.Entity.Weapon FirstWeapon { get; set; }
            public Design.Model.Entity.Weapon SecondWeapon { get; set; }
            public int InitialHealth { get; set; }
            public int SpawnIndex { get; set; }
            public string Name { get; set; }

            public int PlayerId { get; set; }
            public Vector3 Position { get; set; }
            public int ActiveWeapon { get; set; }
            public int HolderAmmoSecondWeapon { get; set; }
            public int HolderAmmoFirstWeapon { get; set; }
            public int GrenadeCount { get; set; }
            /// <summary>
            /// Appends the id to the name, so Name "Player" with PlayerId 3 gives "Player3".
            /// </summary>
            public string FullName => Name + PlayerId;

            public OfflineCharacterInitialSettings()
            {
                InitialHealth = 1000;
                // A SpawnIndex of -1 makes CreatePlayer pick a random spawn point, but AddPlayer
                // overwrites it with 0 before calling CreatePlayer.
                SpawnIndex = -1;
                Position = Vector3.zero;
                Name = "Player";
            }
        }

        public const int DefaultSpawnPoint = 0;
        private readonly SignalBus _signalBus;
        private readonly IMessageSyncNotifier _messageSyncNotifier;

        [Inject]
        [UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;

        [Inject]
        [UsedImplicitly]
        private readonly ServerSimulation _serverSimulation;

        /// <summary>
        /// float.MaxValue keeps FixedTick from initializing until OnBattleInit sets a real start
        /// time.
        /// </summary>
        private float _startTime = float.MaxValue;
        private const int InitGameTimeDelay = 2;
        private const int StartGameTimeDelay = 1;
        private float _lastSyncTime;
        /// <summary>
        /// Set by InitGame after its hooks have run; until then, OnMovePlayers is not called.
        /// </summary>
        private bool _sendMessage = false;
        private readonly List<Transform> _spawnPoints;
        private bool _initGame = false;
        private bool _startGame = false;
        private IBattleInfo _battleInfo;

        [Inject] [UsedImplicitly] private UnitIdMapper _idMapper;
        [Inject] [UsedImplicitly] private AttributesUpdater _attributesUpdater;

        public IDesignSnapshot DesignSnapshot => _designSnapshot;
        public ServerSimulation ServerSimulation => _serverSimulation;
        public IMessageSyncNotifier MessageSyncNotifier => _messageSyncNotifier;
        public ReactiveProperty<int> Ping { get; }
        public ReactiveProperty<ulong> PacketsSent { get; }
        public ReactiveProperty<ulong> PacketsReceived { get; }
        public ReactiveProperty<ulong> BytesSent { get; }
        public ReactiveProperty<ulong> BytesReceived { get; }
        public UnitIdMapper IdMapper => _idMapper;
        public AttributesUpdater AttributesUpdater => _attributesUpdater;

        protected OfflineClient(SignalBus signalBus, IMessageSyncNotifier messageSyncNotifier)
        {
            _signalBus = signalBus;
            // Subscribed in the constructor and released in Dispose, so each instance reacts to
            // battle initialization for its whole lifetime.
            _signalBus.Subscribe<InitializeBattleSignal>(OnBattleInit);
            _messageSyncNotifier = messageSyncNotifier;

            Ping = new ReactiveProperty<int>();
            PacketsSent = new ReactiveProperty<ulong>();
            PacketsReceived = new ReactiveProperty<ulong>();
            BytesSent = new ReactiveProperty<ulong>();
            BytesReceived = new ReactiveProperty<ulong>();
            // Needs a scene object named "SpawnPoints". Its direct children, in hierarchy order,
            // become the spawn positions that SpawnIndex indexes into.
            var spawnPointsObject = GameObject.Find("SpawnPoints");

            _spawnPoints = new List<Transform>();

            for (var index = 0; index < spawnPointsObject.transform.childCount; index++)
            {
                _spawnPoints.Add(spawnPointsObject.transform.GetChild(index).transform);
            }
        }

        public void Dispose()
        {
            Debug.Log("OfflineClient Dispose.");
            
            _signalBus.TryUnsubscribe<InitializeBattleSignal>(OnBattleInit);
        }

        /// <summary>
        /// Spawns an interactive object using the first interactive design entry, with health
        /// int.MaxValue, and returns the new runtime id so callers can refer to it later.
        /// </summary>
        public virtual int CreateGasBarrel(Vector3 position)
        {
            var id = ServerSimulation.GetNewRuntimeId();
            var interactiveSpawnSync = MessageSyncNotifier.GetMessage<InteractiveSpawnSync>();
            interactiveSpawnSync.CurrentHealth = int.MaxValue;
            interactiveSpawnSync.Position = position;
            interactiveSpawnSync.RuntimeId = id;
            interactiveSpawnSync.DesignId = DesignSnapshot.InteractiveObjects.FirstOrDefault().Id;
            MessageSyncNotifier.Send(interactiveSpawnSync);
            return id;
        }

        /// <summary>
        /// Players are created first, then the restore message is sent, then interactive objects;
        /// only afterwards does movement syncing begin.
        /// </summary>
        protected virtual void InitGame()
        {
            CreatePlayers();
            CreateTestNetwork();
            CreateInteractiveObject();
            _sendMessage = true;
        }

        /// <summary>
        /// The default loadout is the first melee-category weapon and the first pistol.
        /// CreatePlayer reads the Id of both, so each must be non-null by the time it runs.
        /// </summary>
        public OfflineCharacterInitialSettings CreateOfflineCharaterSettings(int playerId)
        {
            return new OfflineCharacterInitialSettings
            {
                PlayerId = playerId,
                FirstWeapon = _designSnapshot.Weapons.FirstOrDefault(weapon =>
                    weapon.Category == Design.Model.Enums.WeaponCategory.Melee),
                SecondWeapon = _designSnapshot.Weapons.FirstOrDefault(weapon =>
                    weapon.Category == Design.Model.Enums.WeaponCategory.Pistol)
            };
        }
        /// <summary>
        /// Builds the create message without sending it. As side effects, it registers two weapon
        /// runtime ids and a stats entry for the player in the server simulation.
        /// </summary>
        protected CreatePlayerSync CreatePlayer(string characterId, OfflineCharacterInitialSettings settings)
        {
            var createPlayer = _messageSyncNotifier.GetMessage<CreatePlayerSync>();

            var spawnIndex = settings.SpawnIndex;

            // Random.Range with int bounds excludes the upper bound, so the index falls in 0 to
            // Count-1.
            if (spawnIndex == -1)
            {
                spawnIndex = UnityEngine.Random.Range(0, _spawnPoints.Count);
            }

            createPlayer.PlayerId = settings.PlayerId;
            createPlayer.CharacterId = characterId;

            createPlayer.CurrentHealth = settings.InitialHealth;
            createPlayer.Name = settings.FullName;
            createPlayer.Position = _spawnPoints[spawnIndex].position;
            createPlayer.Rotation = Vector3.zero;

            // Every player gets the first skin from the design snapshot.
            createPlayer.SkinId = _designSnapshot.Skins[0].Id;

            createPlayer.Weapon = new IWeaponInfo[2];

            var weaponDb1 = settings.FirstWeapon;
            var weaponDb2 = settings.SecondWeapon;

            // Weapon ids come from the same counter as players, grenades and backpacks, so they
            // never collide with those.
            var runtimeId1 = _serverSimulation.GetNewRuntimeId();
            var runtimeId2 = _serverSimulation.GetNewRuntimeId();
            _serverSimulation.WeaponsRuntimeIds.Add(runtimeId1, weaponDb1);
            _serverSimulation.WeaponsRuntimeIds.Add(runtimeId2, weaponDb2);

            var weaponAttributes1 = GetWeapon(weaponDb1.Id);
            var weaponAttributes2 = GetWeapon(weaponDb2.Id);
            
            // The magazine size comes from the calculated attributes, or is 0 when they are null.
            // A slot is active only when ActiveWeapon matches it, so a value outside 0 and 1
            // leaves both slots inactive.
            createPlayer.Weapon[0] = new WeaponInfo(runtimeId1,
                weaponDb1.Id,
                (int) (weaponAttributes1?.MagazineSize ?? 0),
                weaponAttributes1,
                settings.ActiveWeapon == 0);
            createPlayer.Weapon[1] = new WeaponInfo(runtimeId2,
                weaponDb2.Id,
                (int) (weaponAttributes2?.MagazineSize ?? 0),
                weaponAttributes2,
                settings.ActiveWeapon == 1);

            createPlayer.UnitAttributes = CreateUnitAttributes();

            // Every ammo design id gets the HolderAmmoSecondWeapon count. For example, 300 gives
            // 300 rounds of each ammo type; HolderAmmoFirstWeapon is not read here.
            var ammos = _designSnapshot.Ammos.ToDictionary(e => e.Id, e => settings.HolderAmmoSecondWeapon);

            createPlayer.Inventory = new InventoryInfo
            {
                Ammo = ammos,
                BoosterSlots = new BoosterSlot[0],
                MedicalKits = new Kit[0],
                SteamKits = new Kit[0],
                Accessories = new Battle.Accessories.IAccessory[settings.GrenadeCount]
            };

            // The array is sized to GrenadeCount, and the loop fills each slot with a grenade of
            // this design id and its own fresh runtime id.
            var idGrenad = _designSnapshot.AccessoryObjects.FirstOrDefault(o => o is Design.Model.Entity.Accessories.Grenade
            ).Id;

            for (int i = 0; i < settings.GrenadeCount; i++)
            {
                createPlayer.Inventory.Accessories[i] =
                    new Battle.Accessories.Grenade(idGrenad, _serverSimulation.GetNewRuntimeId());
            }

            createPlayer.Upgrades = new List<NORLAVEX.Attributes.UpgradeInfo>();
            createPlayer.Outfits = new List<NORLAVEX.Attributes.OutfitInfo>();
            createPlayer.Backpack = new Torderia.Messaging.Protocol.Dto.Backpack
            {
                RuntimeId = _serverSimulation.GetNewRuntimeId(),
                DesignId = _designSnapshot.Backpacks.First().Id
            };
            createPlayer.Resources = new Torderia.Messaging.NetCollection<Torderia.Messaging.Protocol.Dto.Resource>();

            // Start and last position both begin at the chosen spawn point. AddPlayer later
            // overwrites them.
            _serverSimulation.PlayerStats.Add(settings.PlayerId, new NetworkPlayerStats(settings.PlayerId)
            {
                LastPosition = createPlayer.Position,
                StartPosition = createPlayer.Position
            });

            return createPlayer;
        }

        /// <summary>
        /// Forces spawn index 0 so that the random branch is skipped, then replaces the spawn
        /// position with settings.Position in both the message and the stats before sending. The
        /// local player takes its character id from _battleInfo, which OnBattleInit sets before
        /// InitGame can run, while other players get a new GUID.
        /// </summary>
        protected void AddPlayer(OfflineCharacterInitialSettings settings, bool local = false)
        {
            settings.SpawnIndex = 0;

            var createPlayer = CreatePlayer(local ? _battleInfo.CharacterId : Guid.NewGuid().ToString(), settings);
            createPlayer.Position = settings.Position;
            _serverSimulation.PlayerStats[settings.PlayerId].StartPosition = createPlayer.Position;
            _serverSimulation.PlayerStats[settings.PlayerId].LastPosition = createPlayer.Position;
            _messageSyncNotifier.Send(createPlayer);
        }

        protected virtual void CreatePlayers()
        {
        }

        protected virtual void StartGame()
        {
        }

        protected virtual void CreateInteractiveObject()
        {
        }

        /// <summary>
        /// Default unit attributes for every created player. Subclasses can override them.
        /// </summary>
        protected virtual UnitAttributes CreateUnitAttributes()
        {
            return new UnitAttributes
            {
                ActionSpeed = 5.0f,
                Acceleration = 5.0f,
                HealthMax = 1500.0f,
                MoveSpeed = 3.0f,
                RotationSmoothTime = 0.4f
            };
        }

        /// <summary>
        /// Clears _initGame so that a repeated signal schedules initialization again two seconds
        /// later. _startGame is not cleared, so the battle-started message is sent only once per
        /// instance.
        /// </summary>
        private void OnBattleInit(InitializeBattleSignal initializeBattleSignal)
        {
            _initGame = false;
            _startTime = Time.realtimeSinceStartup + InitGameTimeDelay;
            _battleInfo = initializeBattleSignal.BattleInfo;
        }

        /// <summary>
        /// Weapon attributes are computed from the design id alone, with no upgrades.
        /// </summary>
        private WeaponAttributes GetWeapon(int designId)
        {
            var s = AttributesCalculator.GetWeaponAttributes(new NORLAVEX.Attributes.WeaponInfo(designId));
            return s;
        }

        /// <summary>
        /// Sends a BattleRestoreSync exactly as the notifier hands it out; no fields are set here.
        /// </summary>
        private void CreateTestNetwork()
        {
            var restoreBySpot = _messageSyncNotifier.GetMessage<BattleRestoreSync>();
            _messageSyncNotifier.Send(restoreBySpot);
        }

        public void FixedTick()
        {
            // Runs InitGame once, on the first tick after _startTime.
            if (Time.realtimeSinceStartup > _startTime && _initGame == false)
            {
                _initGame = true;
                // Seeds the sync clock, so the first movement delta is measured from
                // initialization.
                _lastSyncTime = Time.realtimeSinceStartup;
                Debug.Log("Init game");
                InitGame();
            }

            if (_initGame)
            {
                var deltaSyncTime = Time.realtimeSinceStartup - _lastSyncTime;

                // Syncs at most about every 20 ms. The delta is measured from the previous send,
                // or from init for the first one.
                if (_sendMessage && deltaSyncTime > 0.02f)
                {
                    _lastSyncTime = Time.realtimeSinceStartup;
                    OnMovePlayers(deltaSyncTime);
                }


                // User input is polled on every tick after initialization, regardless of the sync
                // interval.
                OnUserInput();
                // Fires at _startTime + 1, which is three seconds after the initialize signal.
                if (!_startGame && Time.realtimeSinceStartup > _startTime + StartGameTimeDelay)
                {
                    _startGame = true;
                    Debug.Log("Start Game");
                    // The battle starts for the local player as a server's start message would
                    // start it.
                    var battleStarted = _messageSyncNotifier.GetMessage<BattleStartedSync>();
                    battleStarted.PlayerId = _serverSimulation.LocalPlayerId;
                    _messageSyncNotifier.Send(battleStarted);
                    StartGame();
                }
            }
        }
        protected virtual void OnMovePlayers(float deltaSyncTime)
        {
        }
        /// <summary>
        /// Advances the stored position by speed times elapsed time. For example, direction
        /// (1,0,0), speed 5 and delta 0.02 move the player 0.1 along x.
        /// </summary>
        public void MovePlayer(int id, Vector3 direction, float speed, float deltaSyncTime)
        {
            var playerStat = _serverSimulation.GetPlayerStat(id);
            playerStat.LastPosition += deltaSyncTime * direction * speed;
            playerStat.MoveDirection = direction;

            SendPlayerPosition(id, direction, playerStat.LastPosition);
        }

        /// <summary>
        /// The position vector is also passed as the direction argument, so the body rotation is
        /// derived from the position itself.
        /// </summary>
        public void TeleportPlayer(int id, Vector3 position)
        {
            var playerStat = _serverSimulation.GetPlayerStat(id);
            playerStat.LastPosition = position;

            SendPlayerPosition(id, position, playerStat.LastPosition);
        }

        public void SendPlayerPosition(int id, Vector3 direction, Vector3 position)
        {
            var playerStat = _serverSimulation.GetPlayerStat(id);
            playerStat.LastPosition = position;

            var newPositionSync = _messageSyncNotifier.GetMessage<UpdatePositionSync>();

            // Vector2.Angle returns an unsigned angle from 0 to 180 between +z and the direction's
            // xz part. A negative x flips the sign. For example, (-1,0,0) gives -90 and (1,0,1)
            // gives 45.
            var direct = direction.x < 0 ? -1f : 1f;
            var angle = Vector2.Angle(new Vector2(0, 1), new Vector2(direction.x, direction.z)) * direct;

            newPositionSync.PlayerId = id;
            newPositionSync.BodyRotation = new Vector3(0, angle, 0);
            newPositionSync.Position = playerStat.LastPosition;
            newPositionSync.Time = Time.realtimeSinceStartup;
            _messageSyncNotifier.Send(newPositionSync);
        }

        protected virtual void OnUserInput(){}

        /// <summary>
        /// Lets subclasses obtain and send sync messages without touching the notifier directly.
        /// </summary>
        protected T GetMessage<T>() where T : IMessageSync
        {
            return _messageSyncNotifier.GetMessage<T>();
        }

        protected void Notify<T>(T message) where T : IMessageSync
        {
            _messageSyncNotifier.Send(message);
        }
    }
}
