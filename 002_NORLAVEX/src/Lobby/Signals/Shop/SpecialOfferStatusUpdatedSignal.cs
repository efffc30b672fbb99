/*
 * Signal carrying the updated status of a special offer in the shop.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Screens.Shop.Domain;

namespace NORLAVEX.Lobby.Signals.Shop
{
	public sealed class SpecialOfferStatusUpdatedSignal : ISignalModel
	{
		public SpecialOfferStatus SpecialOfferStatus { get; set; }
	}
}
