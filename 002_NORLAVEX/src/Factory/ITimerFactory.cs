using NORLAVEX.Core;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Makes timers, each owned and disposed by whoever asked for it.
    /// </summary>
    public interface ITimerFactory
    {
        ITimer Create();
    }
}
