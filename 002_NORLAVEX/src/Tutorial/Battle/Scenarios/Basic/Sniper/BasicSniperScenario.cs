/*
 * Runs the sniper lesson through simulated server messages and pickup-manager events. Activation
 * places a box holding a sniper rifle and points the way to it. Selecting the box shows the pickup
 * hint, and the first pickup locks movement and shows a message. A tap in OnUpdate then points to
 * the sniper position, arriving there spawns a one-hit bot, and a lethal hit on it finishes the
 * scenario. The _isPicked flag stops the box hints once the rifle is taken. The _waitTap flag
 * links the pickup to the per-frame tap check.
 */
using System.Collections.Generic;
using System.Linq;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.Tutorial.UI;
using UnityEngine;
using Design.Model.Enums;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Basic.Sniper
{
    /// <summary>
    /// Last basic lesson: the player takes a sniper rifle from a box, reads the sniper message,
    /// walks to the sniper position and kills the bot there.
    /// </summary>
    public class BasicSniperScenario : TutorialScenario
    {
        private const string ScenarioPath = "BasicTutorial/Sniper/";
        /// <summary>
        /// Passed both to the minimap marker and to the move pointer, at the box and at the sniper
        /// point.
        /// </summary>
        private const float TargetRadius = 1f;
        /// <summary>
        /// One health point, so the first hit kills the bot.
        /// </summary>
        private const int BotHealth = 1;

        private Vector3 _lootBoxPosition;
        /// <summary>
        /// Stays -1 until OnFinishMoveToSniperPoint creates the bot. Until then, no damage
        /// message's target is checked against a real bot.
        /// </summary>
        private int _botId = -1;
        /// <summary>
        /// Null until the bot is created on arrival at the sniper point.
        /// </summary>
        private GameObject _botPointer;
        /// <summary>
        /// Lets the OpenBoxWithSniper step complete only once, even though the box can be selected
        /// many times.
        /// </summary>
        private bool _isBoxOpened;
        /// <summary>
        /// Set by the first pickup. After that, the selection, deselection and pickup handlers
        /// return at once.
        /// </summary>
        private bool _isPicked;
        private bool _waitTap;

        public BasicSniperScenario(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        public override TutorialScenarioType Type => TutorialScenarioType.Sniper;

        protected override void OnActivate()
        {
            // All four handlers added here are removed in OnFinishScenario.
            TutorialClient.MessageSubscriber.Subscribe<PickupItemSync>(OnPickupItem);
            TutorialClient.MessageSubscriber.Subscribe<DealDamageSync>(OnDealDamageSync);
            TutorialClient.PickupManager.ItemSelected += OnItemSelected;
            TutorialClient.PickupManager.ItemDeselected += OnItemDeselected;

            _lootBoxPosition = GameObject.Find(ScenarioPath + "LootBoxPoint").transform.position;
            CreateSniperBox(_lootBoxPosition);
            TutorialViewManager.ShowItemOnMap(_lootBoxPosition, TargetRadius, true);
            TutorialViewManager.TutorialMovePointer.StartPointTo(_lootBoxPosition, TargetRadius, 0f);
            // Arriving at the box leads to OnFinishMoveToBox; after that the lesson waits for the
            // box to be selected.
            TutorialViewManager.TutorialMovePointer.FinishPoint += OnFinishMoveToBox;
        }

        protected override void OnUpdate(float deltaTime)
        {
            // Idle each frame until the rifle is picked up and the sniper message is shown.
            if (!_waitTap) return;
            if (AnyButtonPressed())
            {
                _waitTap = false;
                // Unblocks the movement that OnPickupItem locked.
                TutorialViewManager.JoystickControlView.BlockControl = false;
                TutorialViewManager.HideMessage(true);
                // The sniper point is looked up only after the tap. It must exist in the scene, or
                // reading its transform throws.
                var sniperPoint = GameObject.Find(ScenarioPath + "SniperPoint").transform.position;
                TutorialViewManager.ShowItemOnMap(sniperPoint, TargetRadius, true);
                TutorialViewManager.TutorialMovePointer.StartPointTo(sniperPoint, TargetRadius, 0f);
                // Arrival here calls OnFinishMoveToSniperPoint, which spawns the bot.
                TutorialViewManager.TutorialMovePointer.FinishPoint += OnFinishMoveToSniperPoint;
            }
        }

        protected override void OnFinishStep(bool succeed)
        {
        }

        protected override void OnFinishScenario()
        {
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMoveToBox;
            // Removing a handler that has already removed itself has no effect, so finishing from
            // any stage leaves both events clear.
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMoveToSniperPoint;
            TutorialClient.MessageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);
            TutorialClient.MessageSubscriber.Unsubscribe<DealDamageSync>(OnDealDamageSync);
            TutorialClient.PickupManager.ItemSelected -= OnItemSelected;
            TutorialClient.PickupManager.ItemDeselected -= OnItemDeselected;
            base.OnFinishScenario();
        }

        /// <summary>
        /// Takes the first sniper rifle in the design data; none there makes the Id read throw.
        /// </summary>
        private void CreateSniperBox(Vector3 position)
        {
            // Only the category is matched, so the order of DesignSnapshot.Weapons decides which
            // rifle goes in the box.
            var sniper = DesignSnapshot.Weapons.FirstOrDefault(weapon => weapon.Category == WeaponCategory.SniperRifle);
            var weaponDto = TutorialClient.ServerSimulation.CreateWeaponDto(sniper.Id);
            // The box content list uses the protocol's GameObject type. It is written out in full
            // because UnityEngine's GameObject is also in scope.
            var items = new List<Torderia.Messaging.Protocol.Dto.Base.GameObject> {weaponDto};
            TutorialClient.ServerSimulation.CreateBox(position, items);
        }

        private void OnFinishMoveToBox()
        {
            // Unsubscribes first, so the arrival is handled only once.
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMoveToBox;
            TutorialEventHandler.CompleteStep(TutorialStepStatics.FinishMoveBeforePickupSniperWeapon);
            TutorialViewManager.HideItemPointerOnMap();
        }

        /// <summary>
        /// Until the rifle is taken, selecting the box shows the pickup hint; the first selection
        /// also counts as opening the box.
        /// </summary>
        private void OnItemSelected(ISceneObjectModel sceneObjectModel)
        {
            if (_isPicked)
            {
                return;
            }

            if (!_isBoxOpened)
            {
                _isBoxOpened = true;
                TutorialEventHandler.CompleteStep(TutorialStepStatics.OpenBoxWithSniper);
            }

            // Shown on every selection before the pickup, so selecting the box again brings the
            // hint back.
            TutorialViewManager.ShowAnimation(TutorialAnimationType.PickupWeapon);
        }

        private void OnItemDeselected()
        {
            if (_isPicked)
            {
                return;
            }

            // Deselecting the box before the pickup clears the hint.
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
        }

        /// <summary>
        /// The first pickup is the rifle; later pickups change nothing.
        /// </summary>
        private void OnPickupItem(PickupItemSync pickupItemSync)
        {
            if (_isPicked)
            {
                return;
            }

            _isPicked = true;
            TutorialEventHandler.CompleteStep(TutorialStepStatics.PickupSniperWeapon);
            TutorialViewManager.TutorialMovePointer.Hide();
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            // Movement is blocked until the tap in OnUpdate releases it.
            TutorialViewManager.JoystickControlView.BlockControl = true;
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, TutorialMessageStatics.BasicSniperMessage,
                new TutorialDialogModel(new Vector3(0f, 85f, 0f), new Vector2(705f, 230f)));
            _waitTap = true;
        }

        /// <summary>
        /// The bot appears at Bot_0 under the scenario path once the player is in position.
        /// </summary>
        private void OnFinishMoveToSniperPoint()
        {
            TutorialViewManager.TutorialMovePointer.FinishPoint -= OnFinishMoveToSniperPoint;
            TutorialEventHandler.CompleteStep(TutorialStepStatics.FinishMoveToSniperPosition);
            TutorialViewManager.HideItemPointerOnMap();

            // The id is stored so that OnDealDamageSync can tell this bot's lethal hit from other
            // damage.
            _botId = TutorialClient.CreateBot(BotHealth, WeaponCategory.Pistol, WeaponCategory.Smg);
            var bot = TutorialClient.GetUnitController(_botId);
            _botPointer = TutorialViewManager.AddCharacterArrow(bot.InfoView.CanvasContainer, 20f);
            var botTransform = GameObject.Find(ScenarioPath + "Bot_0").transform;
            // Places the bot at Bot_0. A missing scene object makes Find return null, and reading
            // its transform then throws.
            TutorialClient.SendPlayerPosition(_botId, Vector3.zero, botTransform.position);
        }

        private void OnDealDamageSync(DealDamageSync message)
        {
            // Updates the simulated health for every damaged unit, not only the bot.
            TutorialClient.ServerSimulation.UpdateHealth(message.TargetId, message.HealthLeft);
            // Only a hit that leaves this bot at 0 health ends the lesson; other hits just update
            // health above.
            if (message.TargetId == _botId && message.HealthLeft == 0)
            {
                TutorialClient.GameStatisticsService.GetPlayerInfo(message.TargetId).Alive = false;
                _botPointer.SetActive(false);
                TutorialEventHandler.CompleteStep(TutorialStepStatics.KillBotBySniper);
                FinishScenario();
            }
        }
    }
}
