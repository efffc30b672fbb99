using System;

namespace NORLAVEX.Lobby.Mailbox.Domain
{
    /// <summary>
    /// The result of the player's last battle, shown as a mail: kills, place among the players
    /// and time survived.
    /// </summary>
    public sealed class BattlerResultMail : MailModel
    {
        public BattlerResultMail(string id) : base(id)
        {
        }

        public int Killed { get; set; }

        public int Place { get; set; }

        public int PlayerCount { get; set; }

        public TimeSpan Time { get; set; }
    }
}
