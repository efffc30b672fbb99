/*
 * Status notification model holding the bet prize mail that BetResultItemView shows.
 */
using NORLAVEX.Lobby.Mailbox.Domain;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.StatusNotification.Domain
{
    public sealed class BetResultNotification : IStatusNotification
    {
        public BetPrizeMail MailModel { get; set; }
    }
}
