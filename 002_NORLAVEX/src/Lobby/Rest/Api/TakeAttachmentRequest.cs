/*
 * Request naming, by string id, the mail whose attachment is to be taken.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class TakeAttachmentRequest : Convertable<TakeAttachmentRequest>
    {
        [JsonProperty("mailId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MailId { get; set; }
    }
}
