/*
 * Reads mailbox status and mails, marks one or many mails as read, and takes an attachment by id.
 */
namespace NORLAVEX.Lobby.Services
{
    public interface IMailboxService
    {
        void GetStatus();
        void GetMails();
        void Read(string mailId);
        void Read(string[] mailIds);
        void TakeAttachment(string id);
    }
}
