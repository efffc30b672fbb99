/*
 * Reply bodies of the team routes, each read by Proxy through Newtonsoft. Three carry a squad and
 * one carries a list of invites. Model.Team has to be qualified because inside the
 * NORLAVEX.Lobby.Rest.Api.Team namespace the bare name Team means the namespace.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Api.Team
{
    /// <summary>
    /// The player's team; null when the player is in none.
    /// </summary>
    public sealed class TeamStatusResponse : Convertable<TeamStatusResponse>
    {
        [JsonProperty("team", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Model.Team Team { get; set; }
    }

    public sealed class TeamInvitesResponse : Convertable<TeamInvitesResponse>
    {
        /// <summary>
        /// TeamProxy reads both invites/my and invites/their into this type; which route filled it
        /// decides whether each Character is the invited or the inviting player.
        /// </summary>
        [JsonProperty("invites", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<TeamInvite> Invites { get; set; }
    }

    public sealed class TeamCreateResponse : Convertable<TeamCreateResponse>
    {
        [JsonProperty("team", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Model.Team Team { get; set; }
    }

    /// <summary>
    /// The team joined by accepting.
    /// </summary>
    public sealed class TeamInviteAcceptResponse : Convertable<TeamInviteAcceptResponse>
    {
        [JsonProperty("team", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Model.Team Team { get; set; }
    }
}
