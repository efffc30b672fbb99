/*
 * Signal asking for every view on one layer, including queued ones, to close.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Core.ZenjectUi.Layers;

namespace NORLAVEX.Core.ZenjectUi.Signals
{
    public class CloseAllViewsByLayerSignal: ISignalModel
    {
        public ViewLayers ViewLayers { get; set; }
    }
}
