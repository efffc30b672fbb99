/*
 * Dresses and undresses outfits by id. The two-id Dress overload also takes an old outfit id, and
 * UnDress reports an OutfitCategory.
 */
using System;
using Design.Model.Enums;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Services
{
    public interface IOutfitService : IDisposable
    {
        void Dress(int newOutfitId, Action<int> onSuccess);
        void UnDress(int outfitId, Action<int, OutfitCategory> onSuccess);
        void Dress(int newOutfitId, int oldOutfitId, Action<int> onSuccess);
    }
}
