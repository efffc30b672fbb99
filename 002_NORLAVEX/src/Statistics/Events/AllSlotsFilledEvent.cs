namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// Every slot is filled.
    /// </summary>
    public sealed class AllSlotsFilledEvent : StatisticEvent
    {
    }
}
