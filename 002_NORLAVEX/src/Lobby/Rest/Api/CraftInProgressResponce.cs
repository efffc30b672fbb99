/*
 * Lists the crafts under way, read from the JSON key "crafts" rather than from the property's own
 * name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The crafts under way.
    /// </summary>
    public sealed class CraftInProgressResponce : Convertable<CraftInProgressResponce>
    {
        /// <summary>
        /// A missing key leaves the list null, not empty.
        /// </summary>
        [JsonProperty("crafts", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<CraftInProgressModel> CraftInProgressModels { get; set; }
    }
}
