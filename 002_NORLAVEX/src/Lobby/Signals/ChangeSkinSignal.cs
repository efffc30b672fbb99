/*
 * Signal carrying a skin id as its only payload value.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class ChangeSkinSignal : ISignalModel
	{
		public int SkinId { get; set; }
	}
}
