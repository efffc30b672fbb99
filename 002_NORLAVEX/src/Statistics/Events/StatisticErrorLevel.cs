/*
 * Error levels run from Debug at 1 up to Critical at 5, rising with severity.
 */
namespace NORLAVEX.Statistics.Events
{
    public enum StatisticErrorLevel
    {
        Debug = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Critical = 5
    }
}
