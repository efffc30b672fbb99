/*
 * Fired by AuthenticationService after a successful login stores the token.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class PlayerAuthenticatedSignal : ISignalModel
	{
	}
}
