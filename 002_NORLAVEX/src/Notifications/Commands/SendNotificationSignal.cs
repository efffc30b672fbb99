/*
 * Empty signal type; firing it asks the send command to schedule notifications.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Notifications.Commands
{
    public sealed class SendNotificationSignal : ISignalModel
    {
    }
}
