/*
 * Enters Torderia for a game mode and gets its status, either without a callback or with a
 * TorderiaStatusResponse callback.
 */
using System;
using Design.Model.Enums;
using NORLAVEX.Lobby.Rest.Api;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public interface ITorderiaService : IInitializable, IDisposable
    {
        void Enter(GameMode gameMode);
        void GetStatus();
        void GetStatus(Action<TorderiaStatusResponse> onSuccess);
    }
}
