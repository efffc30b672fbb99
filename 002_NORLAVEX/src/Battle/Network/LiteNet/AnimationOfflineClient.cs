/*
 * Runs an offline battle scene for animation checks: every design weapon takes one reference
 * weapon's stats, a local player and two bots are spawned, and one weapon per design entry is laid
 * out ahead of the player. CreatePlayers sets the ids and the local unit that the other overrides
 * read, so they rely on it having run first. Each sync tick the first bot patrols along z, and the
 * A and D keys switch the player's base move speed.
 */
using Design.Model.Base;
using Design.Model.Entity;
using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Base;
using Torderia.Messaging.Protocol.Dto.Simple;
using NORLAVEX.Battle.Developer;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Battle.Unit;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Vector2 = Torderia.Messaging.Protocol.Dto.Simple.Vector2;
using Transform = Torderia.Messaging.Protocol.Dto.Simple.Transform;
using Weapon = Torderia.Messaging.Protocol.Dto.Weapon;
using Zenject;

namespace NORLAVEX.Battle.Network.LiteNet
{
    public class AnimationOfflineClient : OfflineClient
    {
        [Inject] private Mapping.UnitIdMapper _idMapper;
        
        /// <summary>
        /// Controller of the local player, looked up after AddPlayer; null until CreatePlayers
        /// runs.
        /// </summary>
        private IUnitController _unit;
        
        private int _playerId = -1;
        private int _firstBotId = -1;
        private int _secondBotId = -1;

        public AnimationOfflineClient(SignalBus signalBus, IMessageSyncNotifier messageSyncNotifier)
            : base(signalBus, messageSyncNotifier)
        {
        }

        protected override void CreatePlayers()
        {
            // Every entry, the reference included, gets these fields copied from it, while its own
            // Id and AssetName stay untouched.
            var weapon = DesignSnapshot.Weapons.Find(candidate => candidate.AssetName == "wp_SR02");
            foreach (var weaponToSwap in DesignSnapshot.Weapons)
            {
                weaponToSwap.Attributes = weapon.Attributes;
                weaponToSwap.AimType = weapon.AimType;
                weaponToSwap.Ammo = weapon.Ammo;
                weaponToSwap.AmmoId = weapon.AmmoId;
                weaponToSwap.Behavior = weapon.Behavior;
                weaponToSwap.EnhancedType = weapon.EnhancedType;
                weaponToSwap.ValueTier = weapon.ValueTier;
                weaponToSwap.LocalizationId = weapon.LocalizationId;
            }
            
            _playerId = ServerSimulation.LocalPlayerId;
            _firstBotId = ServerSimulation.GetNewRuntimeId();
            _secondBotId = ServerSimulation.GetNewRuntimeId();

            var localPlayer = CreateOfflineCharaterSettings(_playerId);
            localPlayer.Position = Vector3.zero;
            localPlayer.Name = "LocalPlayer";
            var firstBot = CreateOfflineCharaterSettings(_firstBotId);
            firstBot.Position = new Vector3(5, 0, 0);
            var secondBot = CreateOfflineCharaterSettings(_secondBotId);
            secondBot.Position = new Vector3(-5, 0, 0);

            // Only the local player is added with the true flag; the bots stand 5 units either
            // side of it on x.
            AddPlayer(localPlayer, true);
            AddPlayer(firstBot, false);
            AddPlayer(secondBot, false);

            _unit = _idMapper.GetItem(_playerId);
            UnityEngine.Object.FindObjectOfType<UI.DebugInfo.SpeedConfiguration>().InitUnit(_unit);

            // The scene is created before weapons spawn, so each WeaponModel gets this scene's
            // SceneId.
            ServerSimulation.CreateScene();
            
            CreateWeaponsOnScene();
        }

        protected override void OnMovePlayers(float deltaSyncTime)
        {
            // On a sync gap over 4 seconds the bot does not move that tick.
            if (deltaSyncTime > 4f)
                return;

            var firstBot = ServerSimulation.GetPlayerStat(_firstBotId);
            Vector3 direction = firstBot.MoveDirection;
            // The bot patrols between StartPosition.z - 8 and + 8, turning once it passes either
            // bound. A zero z direction, as before the first move, falls to the back branch.
            // Example: start z 0, last z 8.2 while heading forward gives back.
            if (direction.z > 0)
            {
                direction = Vector3.forward;
                if (firstBot.LastPosition.z > firstBot.StartPosition.z + 8)
                    direction = Vector3.back;
            }
            else
            {
                direction = Vector3.back;
                if (firstBot.LastPosition.z < firstBot.StartPosition.z - 8)
                    direction = Vector3.forward;
            }
                
            MovePlayer(firstBot.Id, direction, 2.5f, deltaSyncTime);
        }

        protected override void OnUserInput()
        {
            // Each press replaces the base value rather than adding to it, so repeated presses
            // stay at 3 or 5.
            if (UnityEngine.Input.GetKeyDown(KeyCode.A))
            {
                _unit.Model.MoveSpeed.SetBaseValue(3f);
            }
            if (UnityEngine.Input.GetKeyDown(KeyCode.D))
            {
                _unit.Model.MoveSpeed.SetBaseValue(5f);
            }
        }

        public void CreateWeaponOnScene(Torderia.Messaging.Protocol.Dto.Weapon weaponDto)
        {
            // Fills a pooled spawn message with a WeaponModel bound to the current scene and sends
            // it through Notify.
            var sceneObjectSpawnSync = GetMessage<SceneObjectSpawnSync>();
            var weaponModel = new WeaponModel(weaponDto, ServerSimulation.SceneId);
            sceneObjectSpawnSync.SceneObjects.Add(weaponModel);
            Notify(sceneObjectSpawnSync);
        }

        private void CreateWeaponsOnScene()
        {
            var playerStat = ServerSimulation.GetPlayerStat(_playerId);

            for (var i = 0; i < DesignSnapshot.Weapons.Count; i++)
            {
                // Weapons sit 3 units ahead of the player on z and 3 apart on x; with the player
                // at the origin, index 2 lands at (6, 3).
                var weapon = ServerSimulation.CreateWeaponDto(DesignSnapshot.Weapons[i].Id);
                weapon.ChargedAmmo = 100;
                weapon.Transform = new Transform(
                    new Vector2(playerStat.LastPosition.x, playerStat.LastPosition.z + 3f) + new Vector2(i * 3,0), 0);
                CreateWeaponOnScene(weapon);
            }
        }
    }
}
