/*
 * Reply carrying a team invite, which stays null when the server omits it; UsedImplicitly marks it
 * as reached by reflection.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api.Team
{

    public sealed class TeamInviteResponse : Convertable<TeamInviteResponse>
    {
        [UsedImplicitly]
        [JsonProperty("invite", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public TeamInvite Invite { get; set; }
    }
}
