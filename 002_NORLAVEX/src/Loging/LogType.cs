namespace Loging
{
    /// <summary>
    /// The area a log line comes from; it is printed as the line's tag.
    /// </summary>
    public enum LogType
    {
        Debug,
        Network,
        Statistics,
        Notification,
        Social,
        Ui,
        Market
    }
}
