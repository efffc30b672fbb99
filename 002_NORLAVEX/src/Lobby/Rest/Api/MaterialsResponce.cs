/*
 * Lists the held materials under "materials", each a design id with its amount; a missing key
 * leaves the list null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The materials the character holds.
    /// </summary>
    public sealed class MaterialsResponce : Convertable<MaterialsResponce>
    {
        [JsonProperty("materials", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Material> Materials { get; set; }
    }
}
