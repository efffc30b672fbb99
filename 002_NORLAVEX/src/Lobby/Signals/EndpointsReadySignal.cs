/*
 * Signal carrying the endpoints response received from the REST API.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class EndpointsReadySignal : ISignalModel
	{
		public EndpointsResponse EndpointsResponse { get; set; }
	}
}
