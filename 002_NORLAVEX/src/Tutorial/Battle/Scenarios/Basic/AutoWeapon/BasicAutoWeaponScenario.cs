/*
 * Runs the automatic-weapon lesson as a chain of callbacks. Activation spawns the bots with hidden
 * arrows and sends the player to a map point. Arriving there locks movement and shows a message,
 * and the next tap in OnUpdate unlocks the controls and starts watching weapon switches. Selecting
 * slot 0 reveals the arrows, and damage messages count kills until every bot is dead. The _waitTap
 * flag links the arrival callback to the per-frame tap check, and OnFinishScenario removes the
 * handlers added along the way.
 */
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.Tutorial.UI;
using UnityEngine;
using Design.Model.Enums;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Basic.AutoWeapon
{
    /// <summary>
    /// Tutorial step where the player walks to a marked point, learns to switch to the automatic
    /// first weapon, and kills three bots with it.
    /// </summary>
    public class BasicAutoWeaponScenario : TutorialScenario
    {
        private const string ScenarioPath = "BasicTutorial/AutoWeapon/";
        /// <summary>
        /// Zero-based slot of the automatic weapon; it is used both to read the weapon's damage and
        /// to match WeaponSlotSwitchEvent.
        /// </summary>
        private const int AutoWeaponSlot = 0;
        private const int TotalBots = 3;
        /// <summary>
        /// Bot health is this many shots of the automatic weapon.
        /// </summary>
        private const int ShotCountPerBot = 3;
        private const float TargetRadius = 4f;

        /// <summary>
        /// Filled by CreateBots in slot order, so an id's index here is also the index of its arrow
        /// in _botPointers.
        /// </summary>
        private readonly int[] _botIds = new int[TotalBots];
        private readonly GameObject[] _botPointers = new GameObject[TotalBots];
        private int _killsCounter;
        /// <summary>
        /// Set on arrival at the target point and cleared by the first tap, so OnUpdate reacts only
        /// once.
        /// </summary>
        private bool _waitTap;

        public BasicAutoWeaponScenario(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        public override TutorialScenarioType Type => TutorialScenarioType.SwitchWeapon;

        protected override void OnActivate()
        {
            TutorialClient.MessageSubscriber.Subscribe<DealDamageSync>(OnDealDamageSync);
            // The product is truncated by the cast: 7.5 damage per shot times 3 gives 22.5, and
            // the bots get 22 health.
            CreateBots((int) (LocalPlayer.Inventory.GetWeapon(AutoWeaponSlot).WeaponModel.DamagePerShot * ShotCountPerBot));

            var targetPoint = GameObject.Find(ScenarioPath + "TargetPoint").transform.position;
            TutorialViewManager.ShowItemOnMap(targetPoint, TargetRadius);
            TutorialViewManager.TutorialMovePointer.StartPointTo(targetPoint, 1.5f, 0f);
            // Reaching the point calls OnFinishMove, which carries the lesson on.
            TutorialViewManager.TutorialMovePointer.FinishPoint += OnFinishMove;
        }

        protected override void OnUpdate(float deltaTime)
        {
            // Nothing happens per frame until OnFinishMove has shown the message.
            if (!_waitTap) return;
            if (AnyButtonPressed())
            {
                _waitTap = false;
                TutorialViewManager.JoystickControlView.BlockControl = false;
                TutorialViewManager.HideMessage(true);
                // The move lesson turned these off; the switch lesson brings them back.
                TutorialViewManager.JoystickControlView.WeaponSwitchButton.enabled = true;
                TutorialViewManager.JoystickControlView.FirstWeaponSlot.gameObject.SetActive(true);
                TutorialViewManager.ShowControls(JoystickControlEnum.Joystick, JoystickControlEnum.FireButton,
                    JoystickControlEnum.SwitchWeaponButton, JoystickControlEnum.FirstWeaponSlot,
                    JoystickControlEnum.SecondWeaponSlot, JoystickControlEnum.Reload);
                TutorialViewManager.ShowAnimation(TutorialAnimationType.FirstWeaponSelect);
                // Weapon switches are watched only from here on, after the controls are unblocked.
                LocalPlayer.WeaponManager.WeaponSlotSwitchEvent += OnWeaponSlotSwitch;
            }
        }

        protected override void OnFinishStep(bool succeed)
        {
        }

        protected override void OnFinishScenario()
        {
            // Removing a handler that has already removed itself has no effect, so finishing from
            // any stage leaves these events clear.
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
            LocalPlayer.WeaponManager.WeaponSlotSwitchEvent -= OnWeaponSlotSwitch;
            TutorialClient.MessageSubscriber.Unsubscribe<DealDamageSync>(OnDealDamageSync);
            base.OnFinishScenario();
        }

        private void OnFinishMove()
        {
            // Unsubscribes first, so the arrival is handled only once.
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
            // Movement stays blocked until the tap in OnUpdate.
            TutorialViewManager.JoystickControlView.BlockControl = true;
            TutorialEventHandler.CompleteStep(TutorialStepStatics.FinishMoveBeforeAutoWeapon);
            TutorialViewManager.HideItemPointerOnMap();
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, TutorialMessageStatics.BasicWeapons,
                new TutorialDialogModel(new Vector3(0f, 85f, 0f), new Vector2(705f, 230f)));
            _waitTap = true;
        }

        /// <summary>
        /// Switches to other slots are ignored; the bots are pointed out once the automatic weapon
        /// is in hand.
        /// </summary>
        private void OnWeaponSlotSwitch(int index)
        {
            if (index != AutoWeaponSlot)
            {
                return;
            }

            LocalPlayer.WeaponManager.WeaponSlotSwitchEvent -= OnWeaponSlotSwitch;
            TutorialViewManager.ShowAnimation(TutorialAnimationType.FirstWeaponAttack);
            foreach (var pointer in _botPointers)
            {
                // The arrows were made hidden in CreateBots.
                pointer.SetActive(true);
            }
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
            if (_killsCounter == 1)
            {
                TutorialEventHandler.CompleteStep(TutorialStepStatics.FirstKillByAuto);
            }

            if (_killsCounter == TotalBots)
            {
                TutorialEventHandler.CompleteStep(TutorialStepStatics.TotalKillByAuto);
                TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
                FinishScenario();
            }
        }

        /// <summary>
        /// Expects scene objects Bot_0 to Bot_2 under the scenario path.
        /// </summary>
        private void CreateBots(int botHealth)
        {
            for (var i = 0; i < TotalBots; i++)
            {
                // The returned id is what later DealDamageSync messages carry as TargetId.
                _botIds[i] = TutorialClient.CreateBot(botHealth, WeaponCategory.Pistol, WeaponCategory.Smg);
                var bot = TutorialClient.GetUnitController(_botIds[i]);
                _botPointers[i] = TutorialViewManager.AddCharacterArrow(bot.InfoView.CanvasContainer, 20f);
                _botPointers[i].SetActive(false);
                var botTransform = GameObject.Find(ScenarioPath + "Bot_" + i).transform;
                // Places the bot at Bot_i. A missing scene object makes Find return null, and
                // reading its transform then throws.
                TutorialClient.SendPlayerPosition(_botIds[i], Vector3.zero, botTransform.position);
            }
        }
    }
}
