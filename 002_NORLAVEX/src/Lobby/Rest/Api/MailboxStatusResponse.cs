/*
 * Reply giving the count of new mails; the count stays 0 when the field is missing or null.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class MailboxStatusResponse : Convertable<MailboxStatusResponse>
    {
        [JsonProperty("newMailsCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int NewMailsCount { get; set; }
    }
}
