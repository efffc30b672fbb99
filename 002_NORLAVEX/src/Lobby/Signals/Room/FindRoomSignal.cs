/*
 * Signal carrying the game mode to search a room for.
 */
using NORLAVEX.Core.Signals;
using Enums_GameMode = Design.Model.Enums.GameMode;

namespace NORLAVEX.Lobby.Signals.Room
{
	public sealed class FindRoomSignal : ISignalModel
	{
		public Enums_GameMode GameMode { get; set; }
	}
}
