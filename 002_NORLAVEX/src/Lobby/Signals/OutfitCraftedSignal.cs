/*
 * Signal carrying the character outfit produced by crafting.
 */
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class OutfitCraftedSignal : ISignalModel
	{
		public CharacterOutfit CharacterOutfit { get; set; }
	}
}
