/*
 * Combines a material, begins a craft from a blueprint, or force-completes a craft at a given
 * Price; each call reports success only.
 */
using Design.Model.Complex;
using System;
using NORLAVEX.Lobby.Market.Items;

namespace NORLAVEX.Lobby.Services.Stores
{
    public interface IStoreService
    {
        void CombineMaterial(MaterialMarketItem marketItem, Action success);
        void BeginCraft(BlueprintMarketItem marketItem, Action onSuccess);
        void ForceComplete(int? outfitLevelId, Price price, Action onSuccess);
    }
}
