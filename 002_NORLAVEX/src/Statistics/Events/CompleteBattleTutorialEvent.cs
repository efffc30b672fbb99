namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// The battle tutorial is complete.
    /// </summary>
    public sealed class CompleteBattleTutorialEvent : StatisticEvent
    {
    }
}
