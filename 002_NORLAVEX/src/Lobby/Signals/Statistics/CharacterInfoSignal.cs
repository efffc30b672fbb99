/*
 * Signal carrying a character info model for statistics subscribers.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Signals.Statistics
{
	public sealed class CharacterInfoSignal : ISignalModel
	{
		public CharacterInfo CharacterInfo { get; set; }
	}
}
