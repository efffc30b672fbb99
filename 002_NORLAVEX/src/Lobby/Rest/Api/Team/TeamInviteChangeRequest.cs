/*
 * Request carrying the string id of a team invite; UsedImplicitly marks the property as used,
 * since JSON serialization reaches it by reflection.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Team
{
    public sealed class TeamInviteChangeRequest : Convertable<TeamInviteChangeRequest>
    {
        [UsedImplicitly]
        [JsonProperty("inviteId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string InviteId { get; set; }
    }
}
