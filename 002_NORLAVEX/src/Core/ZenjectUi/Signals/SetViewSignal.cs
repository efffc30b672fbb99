/*
 * Requests that a layer show Type with Model, replacing its current view and discarding its queue.
 */
using System;
using NORLAVEX.Core.Signals;
using NORLAVEX.Core.ZenjectUi.Layers;

namespace NORLAVEX.Core.ZenjectUi.Signals
{
    public sealed class SetViewSignal: ISignalModel
    {
        public Type Type { get; set; }
        public ViewLayers ViewLayer { get; set; }
        public object Model { get; set; }
    }
}
