/*
 * Runs the tutorial step in which the player walks to a marked area, kills three bots that each
 * need exactly two shots, and then reloads. Bot health is derived from the active weapon's damage
 * per shot, so the shot count stays the same for any weapon. Damage arrives as DealDamageSync
 * messages, which are applied to the server simulation, and a report of zero health counts as a
 * kill. Control passes from the move pointer to OnFinishMove, which locks the joystick and shows a
 * message. OnUpdate then waits for a tap to unlock firing and show the bot arrows. The third kill
 * enables reloading, and the end of a reload finishes the scenario.
 */
using System.Collections.Generic;
using NORLAVEX.Battle;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Statistics.Statics;
using UnityEngine;
using Design.Model.Enums;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Basic.KillByTap
{
    public class BasicKillByTapScenario : TutorialScenario
    {
        private const string ScenarioPath = "BasicTutorial/KillByTap/";

        private int _killsCounter;
        /// <summary>
        /// This starting value is replaced in OnActivate before any bot is created.
        /// </summary>
        private int _botHealth = 1000;

        /// <summary>
        /// Raised by OnFinishMove; OnUpdate clears it on the first pressed button, so the unlock
        /// happens once.
        /// </summary>
        private bool _waitTap;
        private Vector3 _targetAreaCenter;

        private readonly Dictionary<int, int> _shotCounterByTargetId = new Dictionary<int, int>();
        private readonly GameObject[] _botPointers = new GameObject[TotalBots];
        private readonly string[] _botNames = new string[TotalBots];

        public BasicKillByTapScenario(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        public override TutorialScenarioType Type => TutorialScenarioType.AttackStep;

        protected override void OnActivate()
        {
            TutorialClient.MessageSubscriber.Subscribe<DealDamageSync>(OnDealDamageSync);
            // For example, 35 damage per shot gives (int)(35 * 2) = 70 health, which falls 70 → 35
            // → 0 over two shots; the cast drops any fractional part of the product.
            _botHealth = (int) (LocalPlayer.GetActiveWeapon().WeaponModel.DamagePerShot * ShotCountPerBot);
            // Bots are spawned, with their arrows hidden, before the player starts moving.
            CreateBots();
            StartMoveToTargetPoint();
        }

        protected override void OnUpdate(float deltaTime)
        {
            if (!_waitTap) return;
            if (AnyButtonPressed())
            {
                _waitTap = false;
                TutorialViewManager.JoystickControlView.BlockControl = false;
                TutorialViewManager.HideMessage(true);
                TutorialViewManager.JoystickControlView.SecondWeaponSlot.gameObject.SetActive(true);
                TutorialViewManager.ShowControls(JoystickControlEnum.FireButton, JoystickControlEnum.SecondWeaponSlot);
                TutorialViewManager.ShowAnimation(TutorialAnimationType.SecondWeaponAttack, null);
                ShowBotArrows();
            }
        }

        protected override void OnFinishStep(bool succeed)
        {
        }

        private const int TotalBots = 3;
        private const float TargetRadius = 4f;
        private const int ShotCountPerBot = 2;

        protected override void OnFinishScenario()
        {
            // Both handlers are detached here as well, so neither one outlives a scenario that
            // ends before the move target is reached or before all kills arrive.
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
            TutorialClient.MessageSubscriber.Unsubscribe<DealDamageSync>(OnDealDamageSync);
            base.OnFinishScenario();
        }

        private void OnFinishMove()
        {
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMove;
            TutorialViewManager.JoystickControlView.BlockControl = true;
            TutorialEventHandler.CompleteStep(TutorialStepStatics.GetBotDamageArea);
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, TutorialMessageStatics.BasicTapAttack,
                new TutorialDialogModel(new Vector3(0f, 85f, 0f), new Vector2(705f, 230f)));
            _waitTap = true;
        }

        private void OnPlayerKilled()
        {
            _killsCounter++;
            SendKillEvent(_killsCounter);
            // Reached on the third kill: reload controls and the reload animation are shown, and
            // the scenario then waits for a reload to finish.
            if (_killsCounter == TotalBots)
            {
                TutorialViewManager.HideItemPointerOnMap(null);
                TutorialViewManager.ShowControls(JoystickControlEnum.Joystick, JoystickControlEnum.FireButton,
                    JoystickControlEnum.SecondWeaponSlot, JoystickControlEnum.Reload);
                TutorialViewManager.ShowAnimation(TutorialAnimationType.SecondWeaponReload, null);
                TutorialEventHandler.CompleteStep(TutorialStepStatics.ShowReloadAnimation);
                LocalPlayer.WeaponManager.ReloadWeaponFinishEvent += OnReloadWeaponFinish;
            }
        }

        private void OnDealDamageSync(DealDamageSync message)
        {
            // The reported remaining health is copied into the simulation before any kill is
            // counted.
            TutorialClient.ServerSimulation.UpdateHealth(message.TargetId, message.HealthLeft);
            // A kill is counted for any target whose reported health is exactly 0.
            if (message.HealthLeft == 0)
            {
                TutorialClient.GameStatisticsService.GetPlayerInfo(message.TargetId).Alive = false;
                OnPlayerKilled();
            }
        }

        private void SendKillEvent(int killsCounter)
        {
            // A kill count above 3 completes no step.
            if (killsCounter == 1) TutorialEventHandler.CompleteStep(TutorialStepStatics.FirstKillByTap);
            else if (killsCounter == 2) TutorialEventHandler.CompleteStep(TutorialStepStatics.SecondKillByTap);
            else if (killsCounter == 3) TutorialEventHandler.CompleteStep(TutorialStepStatics.ThirdKillByTap);
        }

        private void OnReloadWeaponFinish(int i)
        {
            // Detached on the first finished reload, so FinishScenario is reached once.
            LocalPlayer.WeaponManager.ReloadWeaponFinishEvent -= OnReloadWeaponFinish;
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
            FinishScenario();
        }

        private void CreateBots()
        {
            for (var i = 0; i < TotalBots; i++)
            {
                // Each bot gets the computed health and a pistol and SMG loadout.
                var botId = TutorialClient.CreateBot(_botHealth, WeaponCategory.Pistol, WeaponCategory.Smg);
                var bot = TutorialClient.GetUnitController(botId);
                _botPointers[i] =
                    TutorialViewManager.AddCharacterArrow(bot.InfoView.CanvasContainer, 20f);
                // Arrows start hidden and are shown by ShowBotArrows after the tap.
                _botPointers[i].SetActive(false);
                _botNames[i] = bot.Model.Name;
                // Each bot is moved to the scene marker Bot_i, found by path under ScenarioPath.
                var botTransform = GameObject.Find(ScenarioPath + "Bot_" + i).transform;
                TutorialClient.SendPlayerPosition(botId, Vector3.zero, botTransform.position);
            }
        }

        private void StartMoveToTargetPoint()
        {
            var targetAreaTransform = GameObject.Find(ScenarioPath + "TargetPoint").transform;
            _targetAreaCenter = targetAreaTransform.position;
            // The pointer uses a tighter 1.5 radius than the 4-unit ring shown on the map.
            TutorialViewManager.TutorialMovePointer.StartPointTo(_targetAreaCenter, 1.5f, 0f);
            TutorialViewManager.ShowItemOnMap(_targetAreaCenter, TargetRadius);
            TutorialViewManager.TutorialMovePointer.FinishPoint += OnFinishMove;
        }

        private void ShowBotArrows()
        {
            for (var i = 0; i < _botPointers.Length; i++)
            {
                _botPointers[i].SetActive(true);
            }
        }
    }
}
