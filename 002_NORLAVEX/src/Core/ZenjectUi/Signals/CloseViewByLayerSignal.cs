/*
 * Signal asking one layer to close its current view, keeping its queue.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Core.ZenjectUi.Layers;

namespace NORLAVEX.Core.ZenjectUi.Signals
{
    public sealed class CloseViewByLayerSignal : ISignalModel
    {
        public ViewLayers ViewLayers { get; set; }
    }
}
