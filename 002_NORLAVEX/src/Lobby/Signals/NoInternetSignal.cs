/*
 * Signal carrying the error info reported when no connection exists.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Rest;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class NoInternetSignal : ISignalModel
	{
		public IErrorInfo ErrorInfo { get; set; }
	}
}
