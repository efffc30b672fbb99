/*
 * Signal carrying the error info of a failed network request.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Rest;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class NetworkErrorSignal : ISignalModel
	{
		public IErrorInfo ErrorInfo { get; set; }
	}
}
