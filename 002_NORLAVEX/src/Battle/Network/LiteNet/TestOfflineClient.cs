/*
 * Provides a fixed test scenario. It spawns a local player with a pistol and a melee weapon at a
 * set position, plus a bot that patrols back and forth between two points. A coroutine on the
 * local player's view then spawns a gas barrel one second later. The bot is moved from
 * OnMovePlayers on each movement sync of the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.Attributes;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Network.Domain;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using Vector3 = UnityEngine.Vector3;

namespace NORLAVEX.Battle.Network.LiteNet
{
    public class TestOfflineClient : OfflineClient
    {
        private int _index = 0;
        private int _playerId = -1;
        private int _botId = -1;

        /// <summary>
        /// These are the patrol waypoints. _index selects the current target and wraps back to 0
        /// after the last one.
        /// </summary>
        private List<Vector3> _points = new List<Vector3>();

        public TestOfflineClient(
            SignalBus signalBus,
            IMessageSyncNotifier messageSyncNotifier) : base(signalBus, messageSyncNotifier)
        {
            _points.Add(new Vector3(357.4227f, 0, 352f));
            _points.Add(new Vector3(365.3007f, 0, 347f));
        }

        protected override void CreatePlayers()
        {
            _playerId = ServerSimulation.LocalPlayerId;

            var melee = DesignSnapshot.Weapons.FirstOrDefault(weapon =>
                weapon.Behavior == Design.Model.Enums.WeaponBehavior.Melee);
            var handgun = DesignSnapshot.Weapons.FirstOrDefault(weapon =>
                weapon.Category == Design.Model.Enums.WeaponCategory.Pistol);
            var characterAttribute = DesignSnapshot.CharacterInitialSettings.Attributes.FirstOrDefault(attribute =>
                attribute.Type == Design.Model.Enums.CharacterAttributeType.Health).Value;

            var playerSettings = CreateOfflineCharaterSettings(_playerId);
            playerSettings.Name = "LocalPlayer";
            playerSettings.FirstWeapon = handgun;
            playerSettings.SecondWeapon = melee;
            playerSettings.InitialHealth = int.MaxValue;
            playerSettings.Position = new Vector3(367f, 0, 350f);
            // Index 1 is the second weapon, so the melee weapon starts active.
            playerSettings.ActiveWeapon = 1;
            playerSettings.HolderAmmoSecondWeapon = 300;
            playerSettings.GrenadeCount = 0;
            AddPlayer(playerSettings, true);

            var unit = IdMapper.GetItem(_playerId);
            AttributesUpdater.RecalculateAttributes(unit, _playerId);

            ServerSimulation.CreateScene();

            // The coroutine runs on the local player's view, which must be a UnitView for the cast
            // to succeed.
            CreateBot();
            ((UnitView) unit.View).StartCoroutine(Wait());
        }

        private void EnableControl()
        {
        }

        private IEnumerator Wait()
        {
            yield return new WaitForSeconds(1f);

            CreateGasBarrel(new Vector3(367f, 0, 345f));

            EnableControl();
            yield break;
        }

        /// <summary>
        /// Gives every created player an enormous maximum health and twice the base class's move
        /// speed.
        /// </summary>
        protected override UnitAttributes CreateUnitAttributes()
        {
            return new UnitAttributes
            {
                ActionSpeed = 5.0f,
                Acceleration = 5.0f,
                HealthMax = 150000000.0f,
                MoveSpeed = 6.0f,
                RotationSmoothTime = 0.4f
            };
        }

        private void CreateBot()
        {
            // The bot's player id is drawn from the runtime id counter, so it shares numbering
            // with weapons and other runtime objects.
            _botId = ServerSimulation.GetNewRuntimeId();

            var playerSettings = CreateOfflineCharaterSettings(_botId);
            playerSettings.Position = new Vector3(364f, 0f, 345f);
            playerSettings.InitialHealth = int.MaxValue;
            playerSettings.FirstWeapon = DesignSnapshot.Weapons.FirstOrDefault(weapon =>
                weapon.Category == Design.Model.Enums.WeaponCategory.Pistol);
            playerSettings.SecondWeapon = DesignSnapshot.Weapons.FirstOrDefault(weapon =>
                weapon.Category == Design.Model.Enums.WeaponCategory.Pistol);
            AddPlayer(playerSettings, false);
        }

        protected override void OnMovePlayers(float deltaSyncTime)
        {
            // Skips steps longer than four seconds, so a long stall does not make the bot jump.
            if (deltaSyncTime > 4f)
                return;

            var playerStat = ServerSimulation.GetPlayerStat(_botId);

            // Steers toward the current waypoint at speed 5. A 0.02 s step moves the bot 0.1
            // units.
            Vector3 direction = (_points[_index] - playerStat.LastPosition).normalized;
            MovePlayer(playerStat.Id, direction, 5f, deltaSyncTime);

            // Within 0.1 units of the waypoint, the bot targets the next one, wrapping around so
            // it loops between the two points.
            if (Vector3.Distance(playerStat.LastPosition, _points[_index]) < 0.1f)
            {
                _index++;

                if (_index >= _points.Count)
                    _index = 0;
            }
        }
    }
}
