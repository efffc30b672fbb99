/*
 * Runs authentication through Auth and is disposable, so its owner must dispose it when done.
 */
using System;

namespace NORLAVEX.Lobby.Services
{
    public interface IAuthenticationService : IDisposable
    {
        void Auth();
    }
}
