/*
 * Runs the tutorial part where the player hits a bot with a melee weapon, moving between the
 * axe-select step and the enhanced-shoot step. Activation spawns a melee bot with 410 health,
 * places it at a spawn point and starts a step. Each update moves the bot toward one path point at
 * a throttled rate. Damage to the bot is answered by restoring its health. Each finished step
 * leads to ChooseStep again until EnhancedShootStep succeeds, which ends the scenario. Ending
 * drops a box with two medical kits where the bot was last seen moving.
 */
using Design.Model;
using Design.Model.Enums;
using Torderia.Messaging.Protocol.Dto.Enums;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Tutorial.Battle.UI;
using UnityEngine;
using Object = UnityEngine.Object;
using NORLAVEX.Tutorial.Battle.Steps;

namespace NORLAVEX.Tutorial.Battle.Scenarios.EnhancedShoot
{
    public class EnhanceShootScenario : TutorialScenario
    {
        private readonly AxeSelectStep _axeSelectStep;
        private readonly EnhancedShootStep _enhancedShootStep;

        private float _lastSyncTime;
        private Vector3 _botDestinationPosition;
        /// <summary>
        /// View position of the bot, refreshed only on syncs where it still moves; used as the drop
        /// point for the kit box.
        /// </summary>
        private Vector3 _botPos;

        private const int BotHealth = 410;
        /// <summary>
        /// Holds -1 until CreateBot returns an id in OnActivate; damage messages and movement are
        /// matched against this id.
        /// </summary>
        private int _botId = -1;

        public EnhanceShootScenario(ScenarioData scenarioData) : base(scenarioData)
        {
            _enhancedShootStep = new EnhancedShootStep(scenarioData);
            _axeSelectStep = new AxeSelectStep(scenarioData);
        }

        public override TutorialScenarioType Type => TutorialScenarioType.EnhancedShoot;

        protected override void OnActivate()
        {
            ChooseStep();
            TutorialClient.MessageSubscriber.Subscribe<DealDamageSync>(OnDealDamageSync);
            _botId = TutorialClient.CreateBot(BotHealth, WeaponCategory.Melee, WeaponCategory.Melee);

            var botStartPosition = GameObject.Find("TutorialLogic/SpawnPoints/Tutor8_Bot3").transform.position;
            _botDestinationPosition = GameObject.Find("TutorialLogic/PathPoints/Path_Tutor8_Bot3/Step1_Tutor8_Bot3").transform.position;

            TutorialClient.SendPlayerPosition(_botId, Vector3.zero, botStartPosition);
        }

        //Бот не должен умирать
        private void OnDealDamageSync(DealDamageSync message)
        {
            if (message.TargetId == _botId)
            {
                // Only hits that leave the bot alive are undone by restoring full health; a hit
                // that brings HealthLeft to 0 or less is not reset.
                if (message.HealthLeft > 0)
                {
                    TutorialClient.ServerSimulation.UpdateHealth(_botId, BotHealth);
                }
            }
        }

        protected override void OnFinishStep(bool succeed)
        {
            // Only a successful EnhancedShootStep ends the scenario. A finished axe-select step or
            // an unsuccessful enhanced step goes back to ChooseStep, which picks again from the
            // active weapon.
            if (CurrentStep is EnhancedShootStep)
            {
                if (succeed)
                {
                    FinishScenario();
                    TutorialClient.MessageSubscriber.Unsubscribe<DealDamageSync>(OnDealDamageSync);
                    return;
                }
            }
            ChooseStep();
        }

        private void ChooseStep()
        {
            // A melee active weapon goes straight to the hit step; anything else first asks for
            // the axe slot.
            var weapon = TutorialClient.LocalPlayer.GetActiveWeapon();
            if (weapon.WeaponModel.Category == WeaponCategory.Melee)
            {
                CurrentStep = _enhancedShootStep;
                RunStep();
            }
            else
            {
                CurrentStep = _axeSelectStep;
                RunStep();
            }
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            // Moves are sent at most once per 0.02 s of real time, and the elapsed gap is used as
            // the move duration.
            var deltaSyncTime = Time.realtimeSinceStartup - _lastSyncTime;
            if (deltaSyncTime > 0.02f)
            {
                _lastSyncTime = Time.realtimeSinceStartup;
                OnMovePlayers(deltaSyncTime);
            }
        }

        private void OnMovePlayers(float deltaSyncTime)
        {
            // Gaps over 0.1 s are dropped rather than applied as one long move. _lastSyncTime
            // starts at 0, so the first sync sees the full time since startup and is skipped when
            // that exceeds 0.1 s; the timestamp has already been updated, so the next sync goes
            // through.
            if (deltaSyncTime > 0.1f)
            {
                return;
            }

            var botPlayer = TutorialClient.ServerSimulation.GetPlayerStat(_botId);

            var botUnit = TutorialClient.GetUnitController(_botId);

            // The bot walks at speed 4 straight toward the destination until it is within 0.1
            // units. It stops being moved once its health reaches 0.
            if (botUnit.Model.Health.Value > 0 && Vector3.Distance(_botDestinationPosition, botPlayer.LastPosition) > 0.1f)
            {
                _botPos = ((IDestroyableView)botUnit.View).Transform.position;
                var direction = (_botDestinationPosition - botPlayer.LastPosition).normalized;
                TutorialClient.MovePlayer(botPlayer.Id, direction, 4f,
                    deltaSyncTime);
            }

        }
        protected override void OnFinishScenario()
        {
            TutorialViewManager.HideMessage(false);
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            // Both kits use the first medkit id from the design snapshot, with the Medical type.
            var medicalKit = DesignSnapshot.MedicalKits[0].Id;
            var medicalKitDto1 = TutorialClient.ServerSimulation.CreateKitDto(medicalKit, KitType.Medical);
            var medicalKitDto2 = TutorialClient.ServerSimulation.CreateKitDto(medicalKit, KitType.Medical);
            var gameObjects = new System.Collections.Generic.List<Torderia.Messaging.Protocol.Dto.Base.GameObject>();
            gameObjects.Add(medicalKitDto1);
            gameObjects.Add(medicalKitDto2);
            TutorialClient.ServerSimulation.CreateBox(_botPos, gameObjects);
        }
    }
}
