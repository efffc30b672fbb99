/*
 * Signal saying a view of Type has finished closing and can leave its layer.
 */
using System;
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Core.ZenjectUi.Signals
{
    public sealed class CloseViewCompleteSignal: ISignalModel
    {
        public Type Type { get; set; }
    }
}
