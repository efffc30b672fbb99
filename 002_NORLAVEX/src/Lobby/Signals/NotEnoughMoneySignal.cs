/*
 * Signal carrying the price that could not be paid.
 */
using Design.Model.Complex;
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class NotEnoughMoneySignal : ISignalModel
	{
		public Price Price { get; set; }
	}
}
