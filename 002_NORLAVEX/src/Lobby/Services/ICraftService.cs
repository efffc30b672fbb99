/*
 * Covers loading the craft in progress, buying a blueprint craft, beginning it, crafting
 * instantly, and completing or force-completing by a nullable outfit level id.
 */
using System;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Services
{
    public interface ICraftService : IDisposable
    {
        bool IsLoadedActiveCraft { get; }
        void GetInProgress(Action success, Action fail);
        void BuyCraft(int blueprintId, Action success, Action fail);
        void Begin(int blueprintId, Action success, Action fail);
        void InstantCraft(int blueprintId, Action success, Action fail);
        /// <summary>
        /// Complete's success callback receives a nullable int together with the resulting
        /// CharacterOutfit.
        /// </summary>
        void Complete(int? outfitLevelId, Action<int?, CharacterOutfit> success, Action fail);
        void ForceComplete(int? outfitLevelId, Action success, Action fail);
        int GetNextBlueprintId(CharacterOutfit craftedOutfit);
    }
}
