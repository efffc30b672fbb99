/*
 * Initialize, which Zenject calls at start, fetches the owned boosters and rebuilds Boosters from
 * the design's qualities. Only then does it fetch the slots, so each slot can point at an entry of
 * the list just built. Initialized turns true only when both requests succeed; a failure of either
 * is logged and leaves it false. AddBooster changes Amount in place, so views bound to it update.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Rest.Proxies;
using UniRx;
using Zenject;

namespace NORLAVEX.Lobby.Boosters
{
    /// <summary>
    /// Every booster of the design at every quality, with the amount the player owns (0 for those
    /// never owned), and the character's slots with what is equipped; Initialized turns true once
    /// both have come from the server.
    /// </summary>
    public sealed class BoosterEquipment : IBoosterEquipment, IInitializable
    {
        [Inject, UsedImplicitly] private readonly IBoostersProxy _boostersProxy;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;

        public ReactiveProperty<bool> Initialized { get; } = new ReactiveProperty<bool>();
        public ReactiveCollection<Slot> Slots { get; } = new ReactiveCollection<Slot>();
        public ReactiveCollection<Booster> Boosters { get; } = new ReactiveCollection<Booster>();

        public void Initialize()
        {
            _boostersProxy.GetBoosters(response =>
            {
                var owned = response.Boosters ?? new List<Rest.Api.Model.Booster>();
                Boosters.Clear();
                foreach (var quality in _designSnapshot.BoosterQualities ?? new List<Design.Model.Entity.BoosterQuality>())
                {
                    // Stock is matched on booster id and quality order. For example, an owned
                    // entry {Id 3, Quality 2, Amount 5} gives the design quality with BoosterId 3
                    // and Order 2 an amount of 5, and the other qualities of booster 3 get 0.
                    var stock = owned.FirstOrDefault(b => b.Id == quality.BoosterId && b.Quality == quality.Order);
                    Boosters.Add(new Booster(quality, stock?.Amount ?? 0));
                }

                _boostersProxy.GetSlots(slotsResponse =>
                {
                    Slots.Clear();
                    foreach (var design in _designSnapshot.BoosterSlots ?? new List<Design.Model.Entity.BoosterSlot>())
                    {
                        var slot = new Slot(design);
                        var state = slotsResponse.Slots?.FirstOrDefault(s => s.SlotId == design.Id);
                        // A slot stays empty when its booster id is null, and also when the
                        // booster and quality it names are not in the list.
                        slot.Booster.Value = state?.BoosterId == null ? null
                            : Boosters.FirstOrDefault(b => b.DesignId == state.BoosterId && b.Quality == state.Quality);
                        Slots.Add(slot);
                    }

                    Initialized.Value = true;
                }, error => LogService.Warning(this, LogType.Network, "Can't get booster slots (Error:{0})", error.HttpStatusCode));
            }, error => LogService.Warning(this, LogType.Network, "Can't get boosters (Error:{0})", error.HttpStatusCode));
        }

        public void AddBooster(int id, int quality, int quantity)
        {
            var booster = Boosters.FirstOrDefault(b => b.DesignId == id && b.Quality == quality);
            // An unknown id or quality is ignored, and no entry is added.
            if (booster != null)
            {
                booster.Amount.Value += quantity;
            }
        }
    }
}
