/*
 * Signal carrying an account id, a character id and a secret string.
 */
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class PincodeSuccessSignal : ISignalModel
	{
		public string AccountId { get; set; }
		public string CharacterId { get; set; }
		public string Secrete { get; set; }
	}
}
