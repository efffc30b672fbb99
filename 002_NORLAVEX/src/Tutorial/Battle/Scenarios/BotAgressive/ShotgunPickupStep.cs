/*
 * Waits for an item pickup while showing a key prompt and a pickup animation. The animation starts
 * at once if a pickup window is already active, or else on the first item selection, and
 * deselecting hides it. Every subscription made in OnActive is removed in OnFinishStep, which also
 * hides the message and the animation.
 */
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.UI.Game.Inventory.Pickup;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios.BotAgressive
{
    public class ShotgunPickupStep : BotAgressiveStep
    {
        private bool _isShowAnimation;

        public ShotgunPickupStep(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        protected override void OnActive()
        {
            _isShowAnimation = false;

            PickupWindowPresenter presenter = Object.FindObjectOfType<PickupWindowPresenter>();
            if (presenter != null && presenter.gameObject.activeSelf)
            {
                // Setting the flag keeps OnItemSelected from restarting an animation that is
                // already showing.
                _isShowAnimation = true;
                TutorialViewManager.ShowAnimation(TutorialAnimationType.PickupWeapon, null);
            }
            TutorialClient.PickupManager.ItemSelected += OnItemSelected;
            TutorialClient.PickupManager.ItemDeselected += OnItemDeselected;
            TutorialViewManager.ShowMessage(TutorialDialogPosition.UpperCenter, "Tutorial_StealthZone_Shotgun_Key", null);
            TutorialClient.MessageSubscriber.Subscribe<PickupItemSync>(OnPickupItem);
        }

        protected override void OnFinishStep()
        {
            TutorialClient.PickupManager.ItemSelected -= OnItemSelected;
            TutorialClient.PickupManager.ItemDeselected -= OnItemDeselected;
            TutorialClient.MessageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);
            TutorialViewManager.HideMessage(true);
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
        }

        /// <summary>
        /// Any PickupItemSync finishes the step; the handler does not inspect the message.
        /// </summary>
        private void OnPickupItem(PickupItemSync item)
        {
            FinishStep();
        }

        private void OnItemSelected(ISceneObjectModel sceneObjectModel)
        {
            if (!_isShowAnimation)
            {
                _isShowAnimation = true;
                TutorialViewManager.ShowAnimation(TutorialAnimationType.PickupWeapon, null);
            }
        }

        private void OnItemDeselected()
        {
            // The flag stays set, so a later selection does not show the animation again.
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
        }
    }
}
