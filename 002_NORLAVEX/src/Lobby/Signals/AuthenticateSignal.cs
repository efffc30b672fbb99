/*
 * Empty signal; AuthenticationService runs Auth whenever it fires.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class AuthenticateSignal : ISignalModel
	{
		
	}
}
