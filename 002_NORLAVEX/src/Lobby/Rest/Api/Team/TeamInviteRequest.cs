/*
 * Request naming, by string character id, who to invite to the team; a null id is omitted from the
 * JSON.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Team
{
    public class TeamInviteRequest : Convertable<TeamInviteRequest>
    {
        [UsedImplicitly]
        [JsonProperty("characterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CharacterId { get; set; }
    }
}
