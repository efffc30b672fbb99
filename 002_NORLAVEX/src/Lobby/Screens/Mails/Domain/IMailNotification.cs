/*
 * A mail notification exposes only an icon string and a text string.
 */
namespace NORLAVEX.Lobby.Screens.Mails.Domain
{
    public interface IMailNotification
    {
        string Icon { get; }
        string Text { get; }
    }
}
