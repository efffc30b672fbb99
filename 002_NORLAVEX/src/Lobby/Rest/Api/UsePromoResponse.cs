/*
 * Reply to using a promo code. StringEnumConverter lets the status arrive as the enum member's
 * name in the JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORLAVEX.Lobby.Rest.Api
{
    /// <summary>
    /// What became of the promo code.
    /// </summary>
    public sealed class UsePromoResponse : Convertable<UsePromoResponse>
    {
        [JsonProperty("status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public PromoCodeStatus Status { get; set; }
    }
}
