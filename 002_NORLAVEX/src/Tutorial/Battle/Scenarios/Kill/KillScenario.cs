/*
 * Linear scenario of type Kill that queues a single KillStep and finishes once that step reports,
 * whatever the result.
 */
using NORLAVEX.Tutorial.Battle.Scenarios;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Kill
{
    public class KillScenario : LinerTutorialScenario
    {
        public KillScenario(ScenarioData scenarioData) : base(scenarioData)
        {
            AddStep(new KillStep(scenarioData));
        }

        public override TutorialScenarioType Type => TutorialScenarioType.Kill;
    }
}
