/*
 * Signal carrying the promo code status returned after use.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class PromoUsedSignal : ISignalModel
	{
		public PromoCodeStatus PromoCodeStatus { get; set; }
	}
}
