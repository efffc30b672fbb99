/*
 * Mail notice shown when storage is full and a gift is postponed for later pickup.
 */
namespace NORLAVEX.Lobby.Screens.Mails.Domain {
    public sealed class NoPlaceNotification : MailNotification {

	    public NoPlaceNotification() {
		    Icon = "icon_rewardfull";
		    Text = "No place in the storage!\nThe gift was postponed to pick up later.";
	    }
    }
}
