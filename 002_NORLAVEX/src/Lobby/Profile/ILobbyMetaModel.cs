/*
 * Declares account metadata: nullable registration and login dates, so any of them may be null,
 * plus real and local IP strings.
 */
using System;

namespace NORLAVEX.Lobby.Profile
{
    public interface ILobbyMetaModel
    {
        DateTime? RegistrationDate { get; set; }
        DateTime? LastLoginDate { get; set; }
        DateTime? LastLoginPrevDate { get; set; }
        string RealIp { get; set; }
        string LastLocalIp { get; set; }
    }
}
