using JetBrains.Annotations;
using Loging;
using NORLAVEX.Statistics;
using NORLAVEX.Statistics.Events;
using Zenject;

namespace NORLAVEX.Tutorial.Statistics
{
    /// <summary>
    /// Base of the lobby and battle tutorial event handlers: a subclass hooks its events in
    /// Initialize and reports each finished tutorial step id through CompleteStep, which sends it to
    /// the statistics.
    /// </summary>
    public abstract class TutorialEventsHandler : ITutorialEventHandler
    {
        [Inject, UsedImplicitly] private IStatisticsNotifier _statisticsNotifier;

        public int LastCompletedStepId { get; private set; }

        public abstract void Initialize();

        public abstract void Dispose();

        public void CompleteStep(int stepId)
        {
            LastCompletedStepId = stepId;
            LogService.Log(this, LogType.Statistics, "Tutorial step completed: {0}", stepId);

            var tutorialStepEvent = _statisticsNotifier.GetEvent<TutorialStepEvent>();
            tutorialStepEvent.StepId = stepId;
            _statisticsNotifier.Send(tutorialStepEvent);
        }
    }
}
