/*
 * Plain settable record of account dates and IP strings. The dates are nullable, and all values
 * stay null until assigned.
 */
using System;

namespace NORLAVEX.Lobby.Profile
{
    public sealed class LobbyMetaModel : ILobbyMetaModel
    {
        public DateTime? RegistrationDate { set; get; }

        public DateTime? LastLoginDate { set; get; }
       
        public DateTime? LastLoginPrevDate { set; get; }

        public string RealIp { set; get; }
     
        public string LastLocalIp { set; get; }
    }
}
