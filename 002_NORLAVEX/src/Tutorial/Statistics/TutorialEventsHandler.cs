using Loging;

namespace NORLAVEX.Tutorial.Statistics
{
    /// <summary>
    /// Base of the lobby and battle tutorial event handlers: a subclass hooks its events in
    /// Initialize and reports each finished tutorial step id through CompleteStep.
    /// </summary>
    public abstract class TutorialEventsHandler : ITutorialEventHandler
    {
        public int LastCompletedStepId { get; private set; }

        public abstract void Initialize();

        public abstract void Dispose();

        public void CompleteStep(int stepId)
        {
            LastCompletedStepId = stepId;
            LogService.Log(this, LogType.Statistics, "Tutorial step completed: {0}", stepId);
        }
    }
}
