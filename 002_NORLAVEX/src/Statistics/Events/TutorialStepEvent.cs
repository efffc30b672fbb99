namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// A tutorial step was completed: StepId is one of TutorialStepStatics.
    /// </summary>
    public sealed class TutorialStepEvent : StatisticEvent
    {
        public int StepId { get; set; }
    }
}
