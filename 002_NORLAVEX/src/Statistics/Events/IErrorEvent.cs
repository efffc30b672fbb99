namespace NORLAVEX.Statistics.Events
{
    /// <summary>
    /// Represents event when the state of in-game process differ from the normal one value.
    /// </summary>
    public interface IErrorEvent : IStatisticEvent
    {
        /// <summary>
        /// ErrorLevel reports how severe the error is.
        /// </summary>
        StatisticErrorLevel ErrorLevel { get; }
    }
}
