/*
 * Reply to taking a mail attachment, carrying the granted reward, or null when the server omits
 * it.
 */
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class TakeAttachmentResponse : Convertable<TakeAttachmentResponse>
    {
        [JsonProperty("actualReward", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public PlainReward ActualReward { get; set; }
    }
}
