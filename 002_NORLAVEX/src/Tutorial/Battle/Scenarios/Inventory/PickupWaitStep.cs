/*
 * Waits for the player to pick up an item, switching its hints as the player selects and deselects
 * pickups. While nothing is selected it shows a message and a map pointer to the scene object
 * container. While an item is selected, or if the pickup window is already open, it shows the
 * pickup animation instead. A PickupItemSync highlights the inventory button and cancels the step,
 * and the end of the 60-second timer finishes it.
 */
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.UI.Game.Inventory;
using NORLAVEX.UI.Game.Inventory.Pickup;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Inventory
{
    public class PickupWaitStep : InventoryStep
    {
        /// <summary>
        /// Copied into Timer on every activation.
        /// </summary>
        private float TimeToCancelStep = 60;

        public PickupWaitStep(ScenarioData scenarioData) : base(scenarioData)
        {
            IgnoreMessage = true;
        }

        public override InventoryStepType Type => InventoryStepType.PickupWait;

        protected override void OnActive()
        {
            base.OnActive();
            Timer = TimeToCancelStep;

            var pickupWindow = Object.FindObjectOfType<PickupWindowPresenter>();
            // An open pickup window on activation gets the same hint as a selected item; otherwise
            // the message and the map pointer are shown.
            if (pickupWindow != null && pickupWindow.gameObject.activeSelf)
            {
                TutorialViewManager.HideMessage(true);
                TutorialViewManager.ShowAnimation(TutorialAnimationType.Pickup);
            }
            else
            {
                TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
                TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, "Tutorial_PickupWait_Key");
                // Requires a SceneObjectContainer in the scene; its position is where the map
                // pointer goes.
                TutorialViewManager.ShowItemOnMap(Object.FindObjectOfType<SceneObjectContainer>().transform.position);
            }
            
            TutorialClient.PickupManager.ItemSelected += OnItemSelected;
            TutorialClient.PickupManager.ItemDeselected += OnItemDeselected;

            TutorialClient.MessageSubscriber.Subscribe<PickupItemSync>(OnPickupItem);
        }

        protected override void OnTimerEnd()
        {
            FinishStep();
        }

        protected override void OnFinishStep()
        {
            base.OnFinishStep();
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            TutorialViewManager.HideItemPointerOnMap();

            TutorialClient.PickupManager.ItemSelected -= OnItemSelected;
            TutorialClient.PickupManager.ItemDeselected -= OnItemDeselected;
            TutorialClient.MessageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);
        }

        private void OnPickupItem(PickupItemSync obj)
        {
            // With the null-conditional, a missing InventoryButton passes null to AddGlowTo
            // instead of throwing here.
            TutorialViewManager.AddGlowTo(Object.FindObjectOfType<InventoryButton>()?.OpenButton.image);
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            // The step is cancelled rather than finished, so InventoryScenario takes its
            // failed-step path and chooses the next step from the kit slot.
            CancelStep();
            TutorialClient.PickupManager.ItemSelected -= OnItemSelected;
            TutorialClient.PickupManager.ItemDeselected -= OnItemDeselected;
            TutorialClient.MessageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);
        }

        private void OnItemDeselected()
        {
            // Restores the hints shown when the step is activated with the pickup window closed.
            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, "Tutorial_PickupWait_Key");
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            TutorialViewManager.ShowItemOnMap(Object.FindObjectOfType<SceneObjectContainer>().transform.position);
        }

        private void OnItemSelected(ISceneObjectModel sceneObjectModel)
        {
            TutorialViewManager.HideMessage(true);
            TutorialViewManager.HideItemPointerOnMap();
            TutorialViewManager.ShowAnimation(TutorialAnimationType.Pickup);
        }
    }
}
