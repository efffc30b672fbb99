/*
 * Holds the server reply listing mailbox mails together with the last battle result; either
 * property stays null when the JSON omits it or sends null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api
{
    public sealed class GetMailsResponse : Convertable<GetMailsResponse>
    {
        [JsonProperty("lastBattleResult", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LastBattleResult LastBattleResult { get; set; }

        [JsonProperty("mails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<Mail> Mails { get; set; }
    }
}
