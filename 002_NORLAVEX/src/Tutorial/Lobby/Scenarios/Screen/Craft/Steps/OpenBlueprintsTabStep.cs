/*
 * Tutorial step whose activation and finish hooks are empty. Its one private handler,
 * OnBlueprintsListInit, ends the step by calling FinishStep.
 */
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Steps;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft.Steps
{
    public class OpenBlueprintsTabStep : Step
    {
        public OpenBlueprintsTabStep(ScenarioData scenarioData) :
            base(scenarioData)
        {
        }
        protected override void OnActive()
        {
        }

        protected override void OnFinishStep()
        {
        }

        private void OnBlueprintsListInit()
        {
            FinishStep();
        }
    }
}
