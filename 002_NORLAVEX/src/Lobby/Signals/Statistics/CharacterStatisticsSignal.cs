/*
 * Signal carrying a character statistics model for statistics subscribers.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Signals.Statistics
{
	public sealed class CharacterStatisticsSignal : ISignalModel
	{
		public CharacterStatistics CharacterStatistics { get; set; }
	}
}
