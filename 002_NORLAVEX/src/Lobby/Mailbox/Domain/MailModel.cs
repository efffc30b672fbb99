using System;

namespace NORLAVEX.Lobby.Mailbox.Domain
{
    /// <summary>
    /// What every mail of the mailbox has: its id, dates, read state, icon and header.
    /// </summary>
    public abstract class MailModel : IMailModel
    {
        protected MailModel(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public DateTime CreateDateTime { get; set; }

        public DateTime ExpiresDateTime { get; set; }

        public bool ReadStatus { get; set; }

        public string IconAsset { get; set; }

        public string HeaderLocalizationKey { get; set; }
    }
}
