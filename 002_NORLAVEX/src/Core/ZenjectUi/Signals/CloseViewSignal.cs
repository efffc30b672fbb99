/*
 * Signal asking for the lowest open view of exactly Type to close.
 */
using System;
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Core.ZenjectUi.Signals
{
    public sealed class CloseViewSignal: ISignalModel
    {
        public Type Type { get; set; }
    }
}
