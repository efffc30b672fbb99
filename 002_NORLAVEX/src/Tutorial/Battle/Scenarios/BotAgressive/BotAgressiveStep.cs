/*
 * Base step for the aggressive-bot scenario: activation zeroes CloseStepTimer and TimerLeft, and
 * finishing does nothing, so subclasses add their own behaviour.
 */
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;

namespace NORLAVEX.Tutorial.Battle.Scenarios.BotAgressive
{
    public class BotAgressiveStep : Step
    {
        public BotAgressiveStep(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        protected override void OnActive()
        {
            CloseStepTimer = 0.0f;
            TimerLeft = 0.0f;
        }

        protected override void OnFinishStep()
        {
        }
    }
}
