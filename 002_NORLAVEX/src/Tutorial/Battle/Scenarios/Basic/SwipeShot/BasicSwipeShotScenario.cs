/*
 * Runs the swipe-shot lesson as a chain of callbacks. Activation spawns two bots with hidden
 * arrows and sends the player to a map point. Arriving there locks movement and shows the swipe
 * message. The next tap in OnUpdate unlocks the controls, shows the enhanced-shot pointer and
 * reveals the arrows. Damage messages then count kills until both bots are dead. The _waitTap flag
 * links the arrival callback to the per-frame tap check.
 */
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.Tutorial.UI;
using UnityEngine;
using Design.Model.Enums;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Basic.SwipeShot
{
    /// <summary>
    /// Tutorial step where the player walks to a marked point, reads how a swipe on the fire
    /// button makes an enhanced shot, then kills two bots with the second weapon.
    /// </summary>
    public class BasicSwipeShotScenario : TutorialScenario
    {
        private const string ScenarioPath = "BasicTutorial/SwipeShot/";
        private const int TotalBots = 2;
        /// <summary>
        /// Bot health is this many shots of the active weapon; for example, 20 damage per shot
        /// gives bots of 40 health.
        /// </summary>
        private const int ShotCountPerBot = 2;
        private const float TargetRadius = 4f;

        /// <summary>
        /// Filled by CreateBots in slot order, so an id's index here is also the index of its arrow
        /// in _botPointers.
        /// </summary>
        private readonly int[] _botIds = new int[TotalBots];
        private readonly GameObject[] _botPointers = new GameObject[TotalBots];
        private int _killsCounter;
        /// <summary>
        /// Set on arrival and cleared by the first tap, so the tap is handled only once.
        /// </summary>
        private bool _waitTap;

        public BasicSwipeShotScenario(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        public override TutorialScenarioType Type => TutorialScenarioType.EnhancedShoot;

        protected override void OnActivate()
        {
            TutorialClient.MessageSubscriber.Subscribe<DealDamageSync>(OnDealDamageSync);
            // Uses whatever weapon is active at activation, where the automatic-weapon lesson
            // reads slot 0. The product is truncated by the cast.
            CreateBots((int) (LocalPlayer.GetActiveWeapon().WeaponModel.DamagePerShot * ShotCountPerBot));

            var targetPoint = GameObject.Find(ScenarioPath + "TargetPoint").transform.position;
            TutorialViewManager.ShowItemOnMap(targetPoint, TargetRadius);
            TutorialViewManager.TutorialMovePointer.StartPointTo(targetPoint, 1.5f, 0f);
            // Reaching the point calls OnFinishMove.
            TutorialViewManager.TutorialMovePointer.FinishPoint += OnFinishMove;
        }

        protected override void OnUpdate(float deltaTime)
        {
            // Input is ignored until the player has reached the point and the message is shown.
            if (!_waitTap) return;
            if (AnyButtonPressed())
            {
                _waitTap = false;
                // Unblocks the movement that OnFinishMove locked.
                TutorialViewManager.JoystickControlView.BlockControl = false;
                TutorialViewManager.HideMessage(true);
                // Points at the fire button with the swipe gesture.
                TutorialViewManager.ShowAnimation(TutorialAnimationType.SecondWeaponEnhancedShoot);
                foreach (var pointer in _botPointers)
                {
                    // The arrows are revealed only now, so the bots are marked only after the
                    // message has been read.
                    pointer.SetActive(true);
                }
            }
        }

        protected override void OnFinishStep(bool succeed)
        {
        }

        protected override void OnFinishScenario()
        {
            // Removing a handler that has already removed itself has no effect, so finishing from
            // any stage leaves this event clear.
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
            TutorialClient.MessageSubscriber.Unsubscribe<DealDamageSync>(OnDealDamageSync);
            base.OnFinishScenario();
        }

        private void OnFinishMove()
        {
            // Unsubscribes first, so the arrival is handled only once.
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
            // Movement is locked while the message is up and unlocked by the tap in OnUpdate.
            TutorialViewManager.JoystickControlView.BlockControl = true;
            TutorialEventHandler.CompleteStep(TutorialStepStatics.FinishMoveBeforeSwipe);
            TutorialViewManager.HideItemPointerOnMap();
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, TutorialMessageStatics.BasicSwipeAttack,
                new TutorialDialogModel(new Vector3(0f, 85f, 0f), new Vector2(705f, 230f)));
            _waitTap = true;
        }

        private void OnDealDamageSync(DealDamageSync message)
        {
            // Every damage message updates the simulated health, including hits on units that are
            // not these bots.
            TutorialClient.ServerSimulation.UpdateHealth(message.TargetId, message.HealthLeft);
            var index = System.Array.IndexOf(_botIds, message.TargetId);
            // Non-lethal hits and hits on other units stop here; only a hit that leaves a bot at 0
            // counts as a kill.
            if (index < 0 || message.HealthLeft != 0)
            {
                return;
            }

            TutorialClient.GameStatisticsService.GetPlayerInfo(message.TargetId).Alive = false;
            _botPointers[index].SetActive(false);
            _killsCounter++;
            // The first kill only records a step. The second kill, which with two bots is the
            // last, also clears the pointer and finishes the scenario.
            if (_killsCounter == 1)
            {
                TutorialEventHandler.CompleteStep(TutorialStepStatics.FirstKillBySwipe);
            }
            else if (_killsCounter == TotalBots)
            {
                TutorialEventHandler.CompleteStep(TutorialStepStatics.SecondKillBySwipe);
                TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
                FinishScenario();
            }
        }

        /// <summary>
        /// Expects scene objects Bot_0 and Bot_1 under the scenario path; the arrows stay hidden
        /// until the tap.
        /// </summary>
        private void CreateBots(int botHealth)
        {
            for (var i = 0; i < TotalBots; i++)
            {
                // The returned id is what later DealDamageSync messages carry as TargetId.
                _botIds[i] = TutorialClient.CreateBot(botHealth, WeaponCategory.Pistol, WeaponCategory.Smg);
                var bot = TutorialClient.GetUnitController(_botIds[i]);
                _botPointers[i] = TutorialViewManager.AddCharacterArrow(bot.InfoView.CanvasContainer, 20f);
                // Hidden until the tap in OnUpdate.
                _botPointers[i].SetActive(false);
                var botTransform = GameObject.Find(ScenarioPath + "Bot_" + i).transform;
                // Places the bot at Bot_i. A missing scene object makes Find return null, and
                // reading its transform then throws.
                TutorialClient.SendPlayerPosition(_botIds[i], Vector3.zero, botTransform.position);
            }
        }
    }
}
