/*
 * Linear scenario reported as type MoveStep that runs a single MoveStep and finishes once that
 * step reports.
 */
namespace NORLAVEX.Tutorial.Battle.Scenarios
{
    public class MoveTutorialScenario : LinerTutorialScenario
    {
        public override TutorialScenarioType Type => TutorialScenarioType.MoveStep;

        public MoveTutorialScenario(ScenarioData scenarioData) : base(scenarioData)
        {
            AddStep(new NORLAVEX.Tutorial.Battle.Steps.MoveStep.MoveStep(scenarioData));
        }
    }
}
