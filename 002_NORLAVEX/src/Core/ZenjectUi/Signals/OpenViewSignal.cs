/*
 * Requests a view of Type on ViewLayer with Model as its options; Force lets it displace the
 * current view instead of waiting.
 */
using System;
using NORLAVEX.Core.Signals;
using NORLAVEX.Core.ZenjectUi.Layers;

namespace NORLAVEX.Core.ZenjectUi.Signals
{
    public sealed class OpenViewSignal: ISignalModel
    {
        public Type Type { get; set; }
        public ViewLayers ViewLayer { get; set; }
        public object Model { get; set; }
        public bool Force { get; set; }
    }
}
