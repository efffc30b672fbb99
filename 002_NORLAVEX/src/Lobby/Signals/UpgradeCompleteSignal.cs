/*
 * Signal carrying the id of a completed upgrade.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
    public class UpgradeCompleteSignal : ISignalModel
    {
        public int UpgradeId { get; set; }
    }
}
