/*
 * Greeting step: shows the greeting message at the lower centre with a tap-on-screen animation,
 * and finishes successfully on the first touch that begins after activation. When the step closes,
 * OnFinishStep hides the message and clears the animation.
 */
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Battle.UI.Dialog;

namespace NORLAVEX.Tutorial.Battle.Scenarios
{
    public class GreetingStep : Step
    {
        public GreetingStep(ScenarioData scenarioData) : base(scenarioData)
        {
            // Step.Close then leaves the message alone, which is why OnFinishStep hides it here.
            IgnoreMessage = true;
            TimerLeft = 0.5f;
            CloseStepTimer = 0.5f;
        }

        protected override void OnActive()
        {
            TutorialViewManager.ShowMessage(positionType: TutorialDialogPosition.LowerCenter,
                messageKey: "Tutorial_Greeting_Key");
            TutorialViewManager.ShowAnimation(TutorialAnimationType.TapOnScreen);
        }

        protected override void OnUpdate(float deltaTime)
        {
            if (AnyButtonPressed())
            {
                FinishStep();
            }
        }

        protected override void OnFinishStep()
        {
            TutorialViewManager.HideMessage(false);
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
        }
    }
}
