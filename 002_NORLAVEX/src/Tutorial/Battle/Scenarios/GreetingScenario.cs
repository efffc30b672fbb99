/*
 * Linear scenario of type Greeting with a single GreetingStep; it finishes once that step reports.
 */
namespace NORLAVEX.Tutorial.Battle.Scenarios
{
    public class GreetingScenario : LinerTutorialScenario
    {
        public GreetingScenario(ScenarioData scenarioData) : base(scenarioData)
        {
            AddStep(new GreetingStep(scenarioData));
        }

        public override TutorialScenarioType Type => TutorialScenarioType.Greeting;
    }
}
