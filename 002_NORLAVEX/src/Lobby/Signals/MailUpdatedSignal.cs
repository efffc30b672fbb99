/*
 * Signal carrying the current list of mail models to its subscribers.
 */
using System.Collections.Generic;
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Mailbox.Domain;

namespace NORLAVEX.Lobby.Signals
{
	public sealed class MailUpdatedSignal : ISignalModel
	{
		public List<IMailModel> MailModels { get; set; }
	}
}
