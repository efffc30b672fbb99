/*
 * Fired by AuthenticationService once registration stores new account credentials.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class PlayerRegisteredSignal : ISignalModel
	{
	}
}
