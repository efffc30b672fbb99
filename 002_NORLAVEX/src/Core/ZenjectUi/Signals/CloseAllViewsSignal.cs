/*
 * Signal with no data that asks every layer to close its current view.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Core.ZenjectUi.Signals
{
    public sealed class CloseAllViewsSignal : ISignalModel
    {
    }
}
