/*
 * Tutorial step that, on activation, sets its timer to 60 and shows the inventory-button
 * animation; finishing the step clears that animation by showing None.
 */
using NORLAVEX.Tutorial.Battle.UI;


namespace NORLAVEX.Tutorial.Battle.Scenarios.Inventory
{
    public class InventoryOpenStep : InventoryOpenCloseStep
    {
        public InventoryOpenStep(ScenarioData scenarioData) : base(scenarioData, true)
        {
        }


        public override InventoryStepType Type => InventoryStepType.InventoryOpen;


        #region Base overrides


        /// <summary>
        /// Unlike InventoryCloseStep, running out of time cancels this step instead of finishing
        /// it.
        /// </summary>
        protected override void OnTimerEnd()
        {
            CancelStep();
        }


        protected override void OnFinishStep()
        {
            // The base finishing logic runs before the animation is cleared.
            base.OnFinishStep();

            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
        }


        protected override void OnActive()
        {
            base.OnActive();

            Timer = 60;

            TutorialViewManager.ShowAnimation(TutorialAnimationType.InventoryButton);
        }

        #endregion
    }
}
