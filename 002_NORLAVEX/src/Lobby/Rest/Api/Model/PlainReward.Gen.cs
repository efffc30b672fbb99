/*
 * Lists what one reward grants: five integer amounts (experience, soft and hard currency, tokens,
 * upgrade points) plus lists of materials, outfits and boosters. Newtonsoft binds each property to
 * its JSON key; absent keys leave the ints at 0 and the lists at null.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// NullValueHandling.Ignore only skips nulls, so under default settings the int amounts are
    /// written even when 0 while null lists are dropped. For example, a reward with Xp 50 and no
    /// lists set serializes as xp 50 with soft, hard, tokens and upgradePoints at 0, and no
    /// materials, outfits or boosters keys. Code reading these lists must handle null as well as
    /// empty.
    /// </summary>
    public sealed class PlainReward :  Convertable<PlainReward>
    {
        /// <summary>
        /// Реворд в опыте
        /// </summary>
        [JsonProperty("xp", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int Xp { get; set; }
        
        /// <summary>
        /// Мягкая валюта
        /// </summary>
        [JsonProperty("soft", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int Soft { get; set; }
        
        /// <summary>
        /// Жесткая валюта
        /// </summary>
        [JsonProperty("hard", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int Hard { get; set; }
        
        /// <summary>
        /// Жетоны
        /// </summary>
        [JsonProperty("tokens", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int Tokens { get; set; }
        
        /// <summary>
        /// Очки улучшения
        /// </summary>
        [JsonProperty("upgradePoints", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public int UpgradePoints { get; set; }
        
        /// <summary>
        /// Материлы для крафта
        /// </summary>
        [JsonProperty("materials", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public System.Collections.Generic.List<NORLAVEX.Lobby.Rest.Api.Model.Material> Materials { get; set; }
        
        /// <summary>
        /// Скины
        /// </summary>
        [JsonProperty("outfits", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public System.Collections.Generic.List<NORLAVEX.Lobby.Rest.Api.Model.Outfit> Outfits { get; set; }
        
        /// <summary>
        /// Усиления
        /// </summary>
        [JsonProperty("boosters", Required=Required.Default, NullValueHandling=NullValueHandling.Ignore)]
        public System.Collections.Generic.List<NORLAVEX.Lobby.Rest.Api.Model.Booster> Boosters { get; set; }
    }
}
