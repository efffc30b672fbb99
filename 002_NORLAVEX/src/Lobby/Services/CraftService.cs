/*
 * Each call is sent to the craft proxy. Only the success callback changes the profile (crafts in
 * progress, materials, outfits) and then calls success, while a failure is logged with the call's
 * name and HTTP status before fail runs. Begin takes the ingredients and records a timed craft.
 * InstantCraft takes the ingredients and applies the outfit at once. BuyCraft applies the outfit
 * without touching the materials. Complete and ForceComplete drop the matching craft in progress
 * and then apply the outfit. Blueprints are looked up in the design snapshot, so it must be loaded
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// Crafts outfits and mirrors the result in the profile once the server has accepted: a begun
    /// craft joins the crafts in progress, the blueprint's materials are taken from the storage,
    /// and a crafted outfit replaces the owned one (OutfitCraftedSignal).
    /// </summary>
    public sealed class CraftService : ICraftService
    {
        [Inject, UsedImplicitly] private readonly ICraftProxy _craftProxy;
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        /// <summary>
        /// This becomes true after the first successful GetInProgress, and nothing in this class
        /// sets it back.
        /// </summary>
        public bool IsLoadedActiveCraft { get; private set; }

        public void GetInProgress(Action success, Action fail)
        {
            _craftProxy.GetInProgress(crafts =>
            {
                _lobbyProfileModel.OutfitsInProgress.Clear();
                foreach (var craft in crafts ?? new List<CraftInProgressModel>())
                {
                    // The list is rebuilt from the server's reply; a null reply leaves it empty.
                    _lobbyProfileModel.OutfitsInProgress.Add(new OutfitInProgress(craft.OutfitLevelId, craft.EndTime));
                }

                IsLoadedActiveCraft = true;
                success?.Invoke();
            }, errorInfo => OnFail("GetInProgress", errorInfo, fail));
        }

        public void BuyCraft(int blueprintId, Action success, Action fail)
        {
            _craftProxy.Buy(blueprintId, response =>
            {
                ApplyCraftedOutfit(response.Outfit);
                success?.Invoke();
            }, errorInfo => OnFail("BuyCraft", errorInfo, fail));
        }

        public void Begin(int blueprintId, Action success, Action fail)
        {
            _craftProxy.Begin(blueprintId, response =>
            {
                var blueprint = GetBlueprint(blueprintId);
                TakeIngredients(blueprint);
                // A blueprint without an outfit level id is recorded under 0; the end time is the
                // server's EndStamp.
                _lobbyProfileModel.OutfitsInProgress.Add(new OutfitInProgress(blueprint.OutfitLevelId ?? 0, response.EndStamp));
                success?.Invoke();
            }, errorInfo => OnFail("Begin", errorInfo, fail));
        }

        public void InstantCraft(int blueprintId, Action success, Action fail)
        {
            _craftProxy.Instant(blueprintId, response =>
            {
                TakeIngredients(GetBlueprint(blueprintId));
                ApplyCraftedOutfit(response.Outfit);
                success?.Invoke();
            }, errorInfo => OnFail("InstantCraft", errorInfo, fail));
        }

        public void Complete(int? outfitLevelId, Action<int?, CharacterOutfit> success, Action fail)
        {
            // The request carries no outfit level id; the id is used only locally, to remove the
            // matching craft, and it is passed back to success together with the outfit.
            _craftProxy.Complete(response =>
            {
                RemoveInProgress(outfitLevelId);
                ApplyCraftedOutfit(response.Outfit);
                success?.Invoke(outfitLevelId, response.Outfit);
            }, errorInfo => OnFail("Complete", errorInfo, fail));
        }

        public void ForceComplete(int? outfitLevelId, Action success, Action fail)
        {
            _craftProxy.ForceComplete(response =>
            {
                RemoveInProgress(outfitLevelId);
                ApplyCraftedOutfit(response.Outfit);
                success?.Invoke();
            }, errorInfo => OnFail("ForceComplete", errorInfo, fail));
        }

        /// <summary>
        /// The blueprint of the crafted outfit's next level, -1 when it is at its top level.
        /// </summary>
        public int GetNextBlueprintId(CharacterOutfit craftedOutfit)
        {
            // For example, a crafted outfit with id 7 at level 2 looks for the blueprint whose
            // outfit level has OutfitId 7 and Level 3.
            var blueprint = _designSnapshot.Blueprints.FirstOrDefault(b =>
                b.OutfitLevel != null && b.OutfitLevel.OutfitId == craftedOutfit.Id && b.OutfitLevel.Level == craftedOutfit.Level + 1);
            return blueprint?.Id ?? -1;
        }

        public void Dispose()
        {
        }

        private Blueprint GetBlueprint(int blueprintId)
        {
            return _designSnapshot.Blueprints.Find(b => b.Id == blueprintId);
        }

        private void RemoveInProgress(int? outfitLevelId)
        {
            // Only the first matching craft is removed, and nothing changes when none matches.
            var craft = _lobbyProfileModel.OutfitsInProgress.FirstOrDefault(c => c.OutfitLevelId == outfitLevelId);
            if (craft != null)
            {
                _lobbyProfileModel.OutfitsInProgress.Remove(craft);
            }
        }

        /// <summary>
        /// Materials the storage lacks were bought with the craft, so a stack spent to zero or
        /// below is removed.
        /// </summary>
        private void TakeIngredients(Blueprint blueprint)
        {
            foreach (var ingredient in blueprint.Ingredients)
            {
                var material = _lobbyProfileModel.Materials.FirstOrDefault(m => m.Id == ingredient.MaterialId);
                // A material that is not in the storage is skipped, because there is nothing to
                // subtract.
                if (material == null)
                {
                    continue;
                }

                // For example, a stack of 5 with 3 needed keeps 2, while 5 or 7 needed removes the
                // stack.
                if (material.Amount - ingredient.Amount <= 0)
                {
                    _lobbyProfileModel.Materials.Remove(material);
                }
                else
                {
                    material.Amount -= ingredient.Amount;
                }
            }
        }

        private void ApplyCraftedOutfit(CharacterOutfit outfit)
        {
            if (outfit == null)
            {
                // A reply without an outfit changes nothing and fires no signal.
                return;
            }

            var owned = _lobbyProfileModel.Outfits.FirstOrDefault(o => o.Id == outfit.Id);
            // An owned outfit keeps its local Dressed flag, so a new level stays worn if the old
            // one was; a new outfit takes the server's flag.
            var model = new OutfitModel(outfit.Id, outfit.Level, outfit.SetId, owned?.Dressed ?? outfit.Dressed);
            if (owned != null)
            {
                // The model is replaced at the same index, so the order of the list stays the
                // same.
                _lobbyProfileModel.Outfits[_lobbyProfileModel.Outfits.IndexOf(owned)] = model;
            }
            else
            {
                _lobbyProfileModel.Outfits.Add(model);
            }

            // The signal carries the server's outfit, not the model built above.
            _signalBus.Fire(new OutfitCraftedSignal {CharacterOutfit = outfit});
        }

        private void OnFail(string call, IErrorInfo errorInfo, Action fail)
        {
            LogService.Error(this, LogType.Network, "{0} craft fail: {1}", call, errorInfo.HttpStatusCode);
            fail?.Invoke();
        }
    }
}
