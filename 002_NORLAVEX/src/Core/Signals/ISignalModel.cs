namespace NORLAVEX.Core.Signals
{
    /// <summary>
    /// Marker of every signal class fired through the SignalBus.
    /// </summary>
    public interface ISignalModel
    {
    }
}
