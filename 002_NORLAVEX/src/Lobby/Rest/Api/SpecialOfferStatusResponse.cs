/*
 * Maps the special-offer status reply's JSON to a list of SpecialOffer entries through Json.NET.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// The special offers open to the character.
    /// </summary>
    public sealed class SpecialOfferStatusResponse : Convertable<SpecialOfferStatusResponse>
    {
        /// <summary>
        /// A null or absent list leaves SpecialOffers null rather than empty.
        /// </summary>
        [JsonProperty("specialOffers", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<SpecialOffer> SpecialOffers { get; set; }
    }
}
