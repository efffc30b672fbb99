/*
 * Runs steps in the order they were added: activation starts the first, and every step finish,
 * success or failure, starts the next. When the queue is empty, CurrentStep is cleared and the
 * scenario finishes, so a scenario with no steps finishes as soon as it is activated.
 */
using System.Collections.Generic;
using NORLAVEX.Tutorial.Battle.Steps;

namespace NORLAVEX.Tutorial.Battle.Scenarios
{
    public abstract class LinerTutorialScenario : TutorialScenario
    {
        private readonly Queue<IStep> _steps = new Queue<IStep>();

        protected LinerTutorialScenario(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        public void NextStep()
        {
            if (_steps.Count >= 1)
            {
                CurrentStep = _steps.Dequeue();
                RunStep();
            }
            else
            {
                CurrentStep = null;
                FinishScenario();
            }
        }

        protected override void OnAddStep(IStep step)
        {
            _steps.Enqueue(step);
        }

        protected override void OnActivate()
        {
            NextStep();
        }

        protected override void OnFinishStep(bool succeed)
        {
            NextStep();
        }
    }
}
