/*
 * Signal with no members: it only implements ISignalModel, so it carries no data.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class QuestRewardUpdatedSignal : ISignalModel
    {
        
    }
}
