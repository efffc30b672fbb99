using System.Collections.Generic;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The boosters the player owns, by booster, quality and amount.
    /// </summary>
    public sealed class BoostersResponse : Convertable<BoostersResponse>
    {
        [JsonProperty("boosters", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Model.Booster> Boosters { get; set; }
    }

    /// <summary>
    /// What is equipped in each of the character's booster slots.
    /// </summary>
    public sealed class BoosterSlotsResponse : Convertable<BoosterSlotsResponse>
    {
        [JsonProperty("slots", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<BoosterSlotState> Slots { get; set; }
    }

    /// <summary>
    /// A slot and the booster in it; BoosterId is null for an empty slot.
    /// </summary>
    public sealed class BoosterSlotState : Convertable<BoosterSlotState>
    {
        [JsonProperty("slotId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int SlotId { get; set; }

        [JsonProperty("boosterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? BoosterId { get; set; }

        [JsonProperty("quality", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Quality { get; set; }
    }

    /// <summary>
    /// Equips a booster at a quality into a slot, or, without a booster, empties the slot.
    /// </summary>
    public sealed class BoosterEquipRequest : Convertable<BoosterEquipRequest>
    {
        [JsonProperty("slotId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int SlotId { get; set; }

        [JsonProperty("boosterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? BoosterId { get; set; }

        [JsonProperty("quality", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Quality { get; set; }
    }
}
