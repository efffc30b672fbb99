/*
 * Tutorial step that, on activation, sets its timer to 60 and shows the inventory-button
 * animation; when the timer runs out, the step finishes instead of cancelling.
 */
using NORLAVEX.Tutorial.Battle.UI;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Inventory
{
    public class InventoryCloseStep : InventoryOpenCloseStep
    {
        /// <summary>
        /// Passes false to the shared base class, where InventoryOpenStep passes true.
        /// </summary>
        public InventoryCloseStep(ScenarioData scenarioData) : base(scenarioData, false)
        {
        }


        public override InventoryStepType Type => InventoryStepType.InventoryClose;


        #region Base overrides


        protected override void OnActive()
        {
            base.OnActive();

            Timer = 60;

            TutorialViewManager.ShowAnimation(TutorialAnimationType.InventoryButton);
        }


        protected override void OnTimerEnd()
        {
            FinishStep();
        }

        #endregion


    }
}
