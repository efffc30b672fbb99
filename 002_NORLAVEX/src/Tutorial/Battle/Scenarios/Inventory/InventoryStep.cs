/*
 * Base for inventory tutorial steps that adds a countdown. Timer starts at 60 seconds and each
 * update subtracts the frame time. Subclasses decide in OnTimerEnd what running out means.
 */
using NORLAVEX.Tutorial.Battle.Steps;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Inventory
{
    public abstract class InventoryStep : Step
    {
        protected const float DefaultTimer = 60f;
        public abstract InventoryStepType Type { get; }
        public float Timer { get; set; }
        
        public InventoryStep(ScenarioData scenarioData) : base(scenarioData)
        {
            Timer = DefaultTimer;
        }

        protected override void OnActive()
        {
            TimerLeft = 0;
            CloseStepTimer = 0;
        }

        protected override void OnFinishStep()
        {
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            Timer -= deltaTime;
            // This is checked on every update, so OnTimerEnd runs again on each later update while
            // Timer stays at or below 0 and the step keeps updating.
            if (Timer <= 0)
            {
                OnTimerEnd();
            }
        }

        protected abstract void OnTimerEnd();
    }
}
