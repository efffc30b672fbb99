/*
 * Base mail notice holding an icon name and text, which only subclasses set.
 */
namespace NORLAVEX.Lobby.Screens.Mails.Domain {
	public abstract class MailNotification : IMailNotification {
		public string Icon { get; protected set; }
		public string Text { get; protected set; }
	}
}
