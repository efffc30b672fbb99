namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// The craft tutorial is complete.
    /// </summary>
    public sealed class CompleteCraftTutorialEvent : StatisticEvent
    {
    }
}
