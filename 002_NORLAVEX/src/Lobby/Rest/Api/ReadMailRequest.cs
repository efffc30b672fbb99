/*
 * Request carrying the string id of a mail to read; a null id is left out of the JSON.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api
{
    public class ReadMailRequest : Convertable<ReadMailRequest>
    {
        [JsonProperty("mailId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MailId { get; set; }
    }
}
