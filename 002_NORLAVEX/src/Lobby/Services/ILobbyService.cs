/*
 * Zenject calls Initialize on this service as an IInitializable. It reads battle status and
 * outfits.
 */
using System;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api.Model;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public interface ILobbyService : IInitializable, IDisposable
    {
        bool IsBattleExists { get; }
        void GetBattleStatus();
        void GetOutfits(Action onSuccess);
    }
}
