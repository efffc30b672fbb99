/*
 * Spawns two melee bots with one health point each and finishes once both have been killed. One
 * bot walks a looping path built from numbered scene points, and the other walks straight to a
 * single point. OnUpdate moves both at most once every 0.02 s of real time. Kills are tracked per
 * bot through PlayerKilledSync, and the subscription is removed when the step finishes.
 */
using System.Collections.Generic;
using Design.Model.Enums;
using NORLAVEX.Battle;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Kill
{
    public class KillStep : Step
    {
        private const WeaponCategory FirstBotWeapon = WeaponCategory.Melee;
        private const WeaponCategory SecondBotWeapon = WeaponCategory.Melee;
        private const int BotHealth = 1;
        private int _firstBotId = -1;
        private int _secondBotId = -1;
        private float _lastSyncTime;
        private Vector3 _firstBotStartPosition;
        private Vector3 _secondBotStartPosition;
        private Vector3 _secondBotDestinationPosition;
        private LinkedList<Vector3> _firstBotPath = new LinkedList<Vector3>();
        /// <summary>
        /// The point the first bot is heading to; NextNode advances it and wraps to the first point
        /// after the last.
        /// </summary>
        private LinkedListNode<Vector3> _currentNode;

        private bool _firstBotDead;
        private bool _secondBotDead;

        public KillStep(ScenarioData scenarioData) : base(scenarioData)
        {
            IgnoreMessage = true;
        }

        protected override void OnActive()
        {
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, "Tutorial_Kill_Key");
            TutorialViewManager.ShowMessage(TutorialDialogPosition.UpperLeft, "Tutorial_BotAgressive_AutoTarget_Key");

            _firstBotId = TutorialClient.CreateBot(BotHealth, WeaponCategory.Melee, FirstBotWeapon);
            _secondBotId = TutorialClient.CreateBot(BotHealth, WeaponCategory.Melee, SecondBotWeapon);
            _firstBotStartPosition = GameObject.Find("TutorialLogic/SpawnPoints/Tutor7_Bot1").transform.position;
            _secondBotStartPosition = GameObject.Find("TutorialLogic/SpawnPoints/Tutor7_Bot2").transform.position;

            _secondBotDestinationPosition =
                GameObject.Find("TutorialLogic/PathPoints/Path_Tutor7_Bot2/Step1_Tutor7_Bot1").transform.position;

            // The path order is Step1, then Step2 up to StepN, where N is the child count of the
            // path parent, so those children must be numbered consecutively. With three children
            // the bot walks Step1, Step2, Step3 and then back to Step1.
            _firstBotPath.AddFirst(GameObject
                .Find("TutorialLogic/PathPoints/Path_Tutor7_Bot1/Step1_Tutor7_Bot1").transform.position);
            var pathParent = GameObject.Find("TutorialLogic/PathPoints/Path_Tutor7_Bot1");
            for (var i = 2; i <= pathParent.transform.childCount; i++)
            {
                _firstBotPath.AddLast(GameObject
                    .Find($"TutorialLogic/PathPoints/Path_Tutor7_Bot1/Step{i}_Tutor7_Bot1").transform.position);
            }

            _currentNode = _firstBotPath.First;
            TutorialClient.SendPlayerPosition(_firstBotId, Vector3.zero, _firstBotStartPosition);
            TutorialClient.SendPlayerPosition(_secondBotId, Vector3.zero, _secondBotStartPosition);

            TutorialClient.MessageSubscriber.Subscribe<PlayerKilledSync>(OnPlayerKilledSync);
        }

        private void OnPlayerKilledSync(PlayerKilledSync message)
        {
            if (message.PlayerId == _firstBotId)
            {
                _firstBotDead = true;
            }

            if (message.PlayerId == _secondBotId)
            {
                _secondBotDead = true;
            }

            // Each bot is flagged separately, so the kills can come in either order, and repeated
            // messages for one bot don't finish the step early.
            if (_firstBotDead && _secondBotDead)
            {
                FinishStep();
            }
        }

        protected override void OnFinishStep()
        {
            TutorialViewManager.HideMessage(false);
            TutorialClient.MessageSubscriber.Unsubscribe<PlayerKilledSync>(OnPlayerKilledSync);
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            var deltaSyncTime = Time.realtimeSinceStartup - _lastSyncTime;
            // Moves are sent at most once per 0.02 s of real time, and the elapsed gap is used as
            // the move duration.
            if (deltaSyncTime > 0.02f)
            {
                _lastSyncTime = Time.realtimeSinceStartup;
                OnMovePlayers(deltaSyncTime);
            }
        }

        private void OnMovePlayers(float deltaSyncTime)
        {
            // A gap above 0.1 s is skipped instead of moving the bots in one jump. This happens on
            // the first sync, while _lastSyncTime is still 0, if more than 0.1 s has passed since
            // startup.
            if (deltaSyncTime > 0.1f)
            {
                return;
            }

            var secondBotPlayer = TutorialClient.ServerSimulation.GetPlayerStat(_secondBotId);
            // The second bot moves at speed 4 and stops within 0.1 units of its destination.
            if (Vector3.Distance(_secondBotDestinationPosition, secondBotPlayer.LastPosition) > 0.1f)
            {
                var direction = (_secondBotDestinationPosition - secondBotPlayer.LastPosition).normalized;
                TutorialClient.MovePlayer(secondBotPlayer.Id, direction, 4f,
                    deltaSyncTime);
            }

            var firstBotPlayer = TutorialClient.ServerSimulation.GetPlayerStat(_firstBotId);
            // Within 0.1 units of the current point, the first bot switches to the next one. It is
            // then always moved at speed 3 toward the current point, so it keeps walking the loop.
            if (Vector3.Distance(_currentNode.Value, firstBotPlayer.LastPosition) < 0.1f)
            {
                NextNode();
            }

            var firstMoveDir = _currentNode.Value - firstBotPlayer.LastPosition;
            TutorialClient.MovePlayer(firstBotPlayer.Id, firstMoveDir.normalized, 3f, deltaSyncTime);
        }

        private void NextNode()
        {
            _currentNode = _currentNode.Next ?? _currentNode.List.First;
        }
    }
}
