/*
 * Mail notice with a warning icon, telling the player the mailbox is empty.
 */
namespace NORLAVEX.Lobby.Screens.Mails.Domain {
    public sealed class EmptyNotification : MailNotification {

	    public EmptyNotification() {
		    Icon = "icon_warning";
		    Text = "Mailbox is empty!";
	    }
    }
}
