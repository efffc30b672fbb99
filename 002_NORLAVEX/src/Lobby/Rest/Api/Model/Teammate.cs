#pragma warning disable 1591
#pragma warning disable 649

using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// Teammate as sent by the lobby API; absent or null JSON fields are skipped on read, so Level,
    /// SkinId and Status keep their default values and Outfits stays null when missing. Conversion
    /// helpers come from Convertable.
    /// </summary>
    public sealed class Teammate : Convertable<Teammate>
    {
        
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public String Id { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public String Name { get; set; }

        /// <summary>
        /// Gets or Sets Level
        /// </summary>
        [Newtonsoft.Json.JsonProperty("level", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Int32 Level { get; set; }

        /// <summary>
        /// Gets or Sets SkinId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("skinId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Int32 SkinId { get; set; }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TeammateStatus Status { get; set; }

        /// <summary>
        /// Gets or Sets Outfits
        /// </summary>
        [Newtonsoft.Json.JsonProperty("outfits", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<CharacterOutfit> Outfits { get; set; }
    }
}
#pragma warning restore 1591
