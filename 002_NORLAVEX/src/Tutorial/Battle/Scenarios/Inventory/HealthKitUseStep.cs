/*
 * Prompts the player to use a medical kit and waits up to 60 seconds for it. A UseKitEndNotify
 * finishes the step. If the timer inherited from InventoryStep runs out first, the prompt is
 * cleared and the step is cancelled.
 */
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Inventory
{
    public class HealthKitUseStep : InventoryStep
    {
        private const float TimeToCancelStep = 60f;

        public HealthKitUseStep(ScenarioData scenarioData) : base(scenarioData)
        {
        }
        public override InventoryStepType Type => InventoryStepType.HealthKitUse;

        protected override void OnActive()
        {
            base.OnActive();
            // Restarts the countdown on each activation; InventoryStep.OnUpdate decrements it and
            // calls OnTimerEnd at 0 or below.
            Timer = TimeToCancelStep;

            TutorialViewManager.ShowMessage(TutorialDialogPosition.LowerCenter, "Tutorial_HealthKit_Use_Key");
            TutorialViewManager.ShowAnimation(TutorialAnimationType.MedKitButton);
            
            TutorialClient.MessageSubscriber.Subscribe<UseKitEndNotify>(OnUseKitEnd);
        }

        protected override void OnTimerEnd()
        {
            TutorialViewManager.HideMessage(true);
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            CancelStep();
        }

        protected override void OnFinishStep()
        {
            // Uses the same UI reset as the timer path, so both endings clear the prompt and the
            // animation.
            TutorialViewManager.HideMessage(true);
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            base.OnFinishStep();
        }

        private void OnUseKitEnd(UseKitEndNotify notify)
        {
            FinishStep();

            TutorialClient.MessageSubscriber.Unsubscribe<UseKitEndNotify>(OnUseKitEnd);
        }
    }
}
