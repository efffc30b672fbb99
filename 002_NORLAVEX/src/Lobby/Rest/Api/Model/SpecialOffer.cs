using System;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// A special offer open to the character: Id is this character's offer, SpecialOfferId and
    /// SegmentId name the design offer and its segment.
    /// </summary>
    public sealed class SpecialOffer : Convertable<SpecialOffer>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("specialOfferId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int SpecialOfferId { get; set; }

        [JsonProperty("segmentId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int SegmentId { get; set; }

        [JsonProperty("expirationTimestamp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime ExpirationTimestamp { get; set; }
    }
}
