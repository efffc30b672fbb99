// Stand-in for the game's server: the social side. Friends (search by name, invites that expire after the
// design's FriendInviteExpiration, accept, reject, cancel, remove, suggestions: the players nearest in level who
// are neither friends nor invited), squads (a team of up to PlayersPerTeam players, invites that expire after
// JoinTime, ready marks: a squad all ready enters one squad room when a member's client asks for its battle), the
// friends' status (in a battle, else online while the client keeps calling), the characters' public info and each
// player's battle statistics, which battles add to and the leaderboard shows. Relations between accounts are kept here (in memory, like the accounts).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// A player's battle record.
    /// </summary>
    public sealed class BattleStats
    {
        public int TotalBattles { get; set; }
        public int TotalWins { get; set; }
        public int Top5Battles { get; set; }
        public int TotalKills { get; set; }
        public int TotalDamage { get; set; }
        public int MaxKills { get; set; }
        public int MaxDamage { get; set; }
        public string SurvivalTime { get; set; } = "00:00:00";
    }

    public static class RoutesSocial
    {
        private static readonly Dictionary<string, BattleStats> Stats = new Dictionary<string, BattleStats>();

        /// <summary>
        /// Friends by character id, both ways.
        /// </summary>
        private static readonly Dictionary<string, HashSet<string>> Friends = new Dictionary<string, HashSet<string>>();

        private static readonly List<Invite> FriendInvites = new List<Invite>();
        private static readonly List<Team> Teams = new List<Team>();
        private static readonly List<Invite> TeamInvites = new List<Invite>();

        /// <summary>
        /// How long a player shows online after his client's last call: the lobby asks for friend invites every 7 s.
        /// </summary>
        private static readonly TimeSpan PresenceTimeout = TimeSpan.FromSeconds(30);

        private enum TeammateStatus
        {
            None,
            Ready,
            Battle
        }

        private sealed class Invite
        {
            public string Id { get; } = Guid.NewGuid().ToString("N");
            public string SenderId { get; set; }
            public string RecipientId { get; set; }
            public DateTime Deadline { get; set; }
            internal Team Team;
        }

        private sealed class Team
        {
            public string Id { get; } = Guid.NewGuid().ToString("N");
            public string LeaderId { get; set; }

            /// <summary>
            /// Members by character id, in joining order, with their ready marks.
            /// </summary>
            public readonly List<KeyValuePair<string, TeammateStatus>> Members = new List<KeyValuePair<string, TeammateStatus>>();

            /// <summary>
            /// The squad room the ready team entered, until its battle begins.
            /// </summary>
            internal BattleRoom Room;
        }

        private sealed class CharacterRequest
        {
            public string CharacterId { get; set; }
            public string InviteId { get; set; }
            public string FriendId { get; set; }
            public string Pattern { get; set; }
            public string[] CharacterIds { get; set; }
        }

        /// <summary>
        /// The player's battle record, for battles to add to.
        /// </summary>
        public static BattleStats StatsOf(Account account)
        {
            BattleStats stats;
            if (!Stats.TryGetValue(account.Id, out stats))
            {
                Stats[account.Id] = stats = new BattleStats();
            }

            return stats;
        }

        /// <summary>
        /// A player's leaderboard entry: rank and rating with his battle record.
        /// </summary>
        public static object LeaderboardEntry(Account account, int rank)
        {
            var stats = StatsOf(account);
            return new
            {
                account.CharacterId,
                account.Name,
                account.Level,
                account.Rating,
                Rank = rank,
                stats.TotalBattles,
                stats.TotalWins,
                stats.Top5Battles,
                stats.TotalKills,
                stats.TotalDamage,
                stats.MaxKills,
                stats.MaxDamage,
                stats.SurvivalTime
            };
        }

        [Route("POST", "statistics/info/characters")]
        private static object CharactersInfo(Request request)
        {
            request.RequireAccount();
            var ids = request.Json<CharacterRequest>().CharacterIds ?? new string[0];
            return new {Characters = ids.Select(id => Character(request.Server, id)).Where(a => a != null).Select(Info)};
        }

        /// <summary>
        /// Other players whose name holds the pattern, for a pattern of at least MinSymbolsForSearchingByName.
        /// </summary>
        [Route("POST", "social/friend/search/name")]
        private static object Search(Request request)
        {
            var account = request.RequireAccount();
            var settings = request.Server.Snapshot.SocilSettings;
            var pattern = (request.Json<CharacterRequest>().Pattern ?? string.Empty).Trim();
            if (pattern.Length < settings.MinSymbolsForSearchingByName)
            {
                throw new HttpError(400, 0, "Search for at least " + settings.MinSymbolsForSearchingByName + " symbols");
            }

            return new
            {
                Characters = request.Server.Accounts.All.Where(a => a != account && a.Name.IndexOf(pattern, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Take(settings.SearchingByNameOutputLimit).Select(Info)
            };
        }

        [Route("GET", "social/friend/invites/status")]
        private static object FriendInvitesStatus(Request request)
        {
            var id = request.RequireAccount().CharacterId;
            return new {Invites = Open(FriendInvites).Where(i => i.SenderId == id || i.RecipientId == id)};
        }

        [Route("POST", "social/friend/invite")]
        private static object InviteFriend(Request request)
        {
            var account = request.RequireAccount();
            var other = Character(request.Server, request.Json<CharacterRequest>().CharacterId);
            if (other == null || other == account || FriendsOf(account.CharacterId).Contains(other.CharacterId) || Open(FriendInvites).Any(i =>
                    i.SenderId == account.CharacterId && i.RecipientId == other.CharacterId || i.SenderId == other.CharacterId && i.RecipientId == account.CharacterId))
            {
                throw new HttpError(400, 0, "Can't invite this character");
            }

            var invite = new Invite
            {
                SenderId = account.CharacterId,
                RecipientId = other.CharacterId,
                Deadline = DateTime.UtcNow + request.Server.Snapshot.SocilSettings.FriendInviteExpiration
            };
            FriendInvites.Add(invite);
            return new {Invite = invite};
        }

        [Route("POST", "social/friend/invite/accept")]
        private static object AcceptFriend(Request request)
        {
            var invite = TakeInvite(request, FriendInvites, true);
            FriendsOf(invite.SenderId).Add(invite.RecipientId);
            FriendsOf(invite.RecipientId).Add(invite.SenderId);
            return null;
        }

        [Route("POST", "social/friend/invite/reject")]
        private static object RejectFriend(Request request)
        {
            TakeInvite(request, FriendInvites, true);
            return null;
        }

        [Route("POST", "social/friend/invite/cancel")]
        private static object CancelFriend(Request request)
        {
            TakeInvite(request, FriendInvites, false);
            return null;
        }

        [Route("GET", "social/friend/all")]
        private static object AllFriends(Request request)
        {
            var account = request.RequireAccount();
            return new
            {
                Friends = FriendsOf(account.CharacterId).Select(id => Character(request.Server, id)).Select(a => new
                {
                    Id = a.CharacterId,
                    a.Name,
                    a.Level,
                    Status = request.Server.Battles.RoomOf(a) != null ? "InBattle" : DateTime.UtcNow - a.LastCallTime > PresenceTimeout ? "Offline"
                        : TeamOf(a.CharacterId) != null ? "InTeam" : "Online"
                })
            };
        }

        [Route("POST", "social/friend/remove")]
        private static object RemoveFriend(Request request)
        {
            var id = request.RequireAccount().CharacterId;
            var friendId = request.Json<CharacterRequest>().FriendId;
            if (friendId == null || !FriendsOf(id).Remove(friendId))
            {
                throw new HttpError(400, 0, "Not a friend: " + friendId);
            }

            FriendsOf(friendId).Remove(id);
            return null;
        }

        [Route("GET", "social/friend/suggested")]
        private static object Suggested(Request request)
        {
            var account = request.RequireAccount();
            var id = account.CharacterId;
            return new
            {
                SuggestedFriends = request.Server.Accounts.All.Where(a => a != account && !FriendsOf(id).Contains(a.CharacterId)
                        && !Open(FriendInvites).Any(i => i.SenderId == id && i.RecipientId == a.CharacterId || i.SenderId == a.CharacterId && i.RecipientId == id))
                    .OrderBy(a => Math.Abs(a.Level - account.Level)).Take(request.Server.Snapshot.SocilSettings.MaxSuggestedFriendsFromTeam).Select(Info)
            };
        }

        [Route("GET", "team/status")]
        private static object TeamStatus(Request request)
        {
            return new {Team = TeamView(request.Server, TeamOf(request.RequireAccount().CharacterId))};
        }

        [Route("GET", "team/invites/my")]
        private static object MyTeamInvites(Request request)
        {
            var id = request.RequireAccount().CharacterId;
            return new {Invites = Open(TeamInvites).Where(i => i.SenderId == id).Select(i => TeamInviteView(request.Server, i, i.RecipientId))};
        }

        [Route("GET", "team/invites/their")]
        private static object TheirTeamInvites(Request request)
        {
            var id = request.RequireAccount().CharacterId;
            return new {Invites = Open(TeamInvites).Where(i => i.RecipientId == id).Select(i => TeamInviteView(request.Server, i, i.SenderId))};
        }

        [Route("POST", "team/ready")]
        private static object Ready(Request request)
        {
            SetStatus(request, TeammateStatus.Ready);
            return null;
        }

        [Route("POST", "team/notready")]
        private static object NotReady(Request request)
        {
            SetStatus(request, TeammateStatus.None);
            return null;
        }

        [Route("POST", "team/create")]
        private static object CreateTeam(Request request)
        {
            var id = request.RequireAccount().CharacterId;
            if (TeamOf(id) != null)
            {
                throw new HttpError(400, 0, "Already in a team");
            }

            var team = new Team {LeaderId = id};
            team.Members.Add(new KeyValuePair<string, TeammateStatus>(id, TeammateStatus.None));
            Teams.Add(team);
            return new {Team = TeamView(request.Server, team)};
        }

        [Route("POST", "team/leave")]
        private static object LeaveTeam(Request request)
        {
            var id = request.RequireAccount().CharacterId;
            var team = TeamOf(id);
            if (team == null)
            {
                throw new HttpError(400, 0, "Not in a team");
            }

            Leave(team, id);
            return null;
        }

        [Route("POST", "team/invite")]
        private static object InviteToTeam(Request request)
        {
            var account = request.RequireAccount();
            var team = TeamOf(account.CharacterId);
            var other = Character(request.Server, request.Json<CharacterRequest>().CharacterId);
            if (team == null || other == null || team.Members.Any(m => m.Key == other.CharacterId)
                || team.Members.Count >= request.Server.Snapshot.CommonSquadSettings.PlayersPerTeam)
            {
                throw new HttpError(400, 0, "Can't invite this character to the team");
            }

            var invite = new Invite
            {
                SenderId = account.CharacterId,
                RecipientId = other.CharacterId,
                Deadline = DateTime.UtcNow + request.Server.Snapshot.CommonSquadSettings.JoinTime,
                Team = team
            };
            TeamInvites.Add(invite);
            return new {Invite = TeamInviteView(request.Server, invite, other.CharacterId)};
        }

        /// <summary>
        /// Joins the inviting team while it has room, leaving the player's own team first.
        /// </summary>
        [Route("POST", "team/invite/accept")]
        private static object AcceptTeam(Request request)
        {
            var invite = TakeInvite(request, TeamInvites, true);
            if (!Teams.Contains(invite.Team) || invite.Team.Members.Count >= request.Server.Snapshot.CommonSquadSettings.PlayersPerTeam)
            {
                throw new HttpError(400, 0, "The team is gone or full");
            }

            var own = TeamOf(invite.RecipientId);
            if (own != null)
            {
                Leave(own, invite.RecipientId);
            }

            invite.Team.Members.Add(new KeyValuePair<string, TeammateStatus>(invite.RecipientId, TeammateStatus.None));
            return new {Team = TeamView(request.Server, invite.Team)};
        }

        [Route("POST", "team/invite/reject")]
        private static object RejectTeam(Request request)
        {
            TakeInvite(request, TeamInvites, true);
            return null;
        }

        [Route("POST", "team/invite/cancel")]
        private static object CancelTeam(Request request)
        {
            TakeInvite(request, TeamInvites, false);
            return null;
        }

        private static void SetStatus(Request request, TeammateStatus status)
        {
            var id = request.RequireAccount().CharacterId;
            var team = TeamOf(id);
            if (team == null)
            {
                throw new HttpError(400, 0, "Not in a team");
            }

            var index = team.Members.FindIndex(m => m.Key == id);
            team.Members[index] = new KeyValuePair<string, TeammateStatus>(id, status);
        }

        /// <summary>
        /// The room of the player's squad once all its members are ready: the first member's client to ask puts the
        /// whole squad in one squad room. Null for a player outside a squad all ready.
        /// </summary>
        public static BattleRoom SquadRoom(Server server, Account account)
        {
            var team = TeamOf(account.CharacterId);
            if (team == null || team.Members.Count < 2 || team.Members.Any(m => m.Value != TeammateStatus.Ready))
            {
                return null;
            }

            var room = team.Room = server.Battles.Enter(account, Design.Model.Enums.GameMode.Squad);
            team.Members.ForEach(m => room.Join(Character(server, m.Key)));
            return room;
        }

        /// <summary>
        /// The last one out ends the team and its invites; a leaving leader hands the lead to the next member.
        /// </summary>
        private static void Leave(Team team, string id)
        {
            team.Members.RemoveAll(m => m.Key == id);
            if (team.Members.Count == 0)
            {
                Teams.Remove(team);
                TeamInvites.RemoveAll(i => i.Team == team);
            }
            else if (team.LeaderId == id)
            {
                team.LeaderId = team.Members[0].Key;
            }
        }

        /// <summary>
        /// Removes an open invite sent to the player (recipient) or by him, or answers 400.
        /// </summary>
        private static Invite TakeInvite(Request request, List<Invite> invites, bool recipient)
        {
            var id = request.RequireAccount().CharacterId;
            var inviteId = request.Json<CharacterRequest>().InviteId;
            var invite = Open(invites).FirstOrDefault(i => i.Id == inviteId && (recipient ? i.RecipientId : i.SenderId) == id);
            if (invite == null)
            {
                throw new HttpError(400, 0, "No open invite " + inviteId);
            }

            invites.Remove(invite);
            return invite;
        }

        private static List<Invite> Open(List<Invite> invites)
        {
            invites.RemoveAll(i => i.Deadline <= DateTime.UtcNow);
            return invites;
        }

        private static HashSet<string> FriendsOf(string characterId)
        {
            HashSet<string> friends;
            if (!Friends.TryGetValue(characterId, out friends))
            {
                Friends[characterId] = friends = new HashSet<string>();
            }

            return friends;
        }

        /// <summary>
        /// The id of the player's squad, null outside one.
        /// </summary>
        public static string SquadOf(Account account)
        {
            return TeamOf(account.CharacterId)?.Id;
        }

        /// <summary>
        /// The player's team; once its squad room has begun the battle, the members' ready marks are gone.
        /// </summary>
        private static Team TeamOf(string characterId)
        {
            var team = Teams.FirstOrDefault(t => t.Members.Any(m => m.Key == characterId));
            if (team?.Room != null && team.Room.Status != BattleRoom.Waiting)
            {
                team.Room = null;
                for (var i = 0; i < team.Members.Count; i++)
                {
                    team.Members[i] = new KeyValuePair<string, TeammateStatus>(team.Members[i].Key, TeammateStatus.None);
                }
            }

            return team;
        }

        private static Account Character(Server server, string characterId)
        {
            return server.Accounts.All.FirstOrDefault(a => a.CharacterId == characterId);
        }

        private static object Info(Account account)
        {
            return new {Id = account.CharacterId, account.Name, account.Level};
        }

        private static object Teammate(Server server, string characterId, TeammateStatus status)
        {
            var account = Character(server, characterId);
            var battle = server.Battles.RoomOf(account)?.Status == BattleRoom.Started;
            return new {Id = characterId, account.Name, account.Level, account.SkinId, Status = battle ? TeammateStatus.Battle : status};
        }

        private static object TeamView(Server server, Team team)
        {
            return team == null ? null : new {team.Id, team.LeaderId, Teammates = team.Members.Select(m => Teammate(server, m.Key, m.Value))};
        }

        private static object TeamInviteView(Server server, Invite invite, string characterId)
        {
            return new {invite.Id, TeamId = invite.Team.Id, Character = Teammate(server, characterId, TeammateStatus.None), invite.Deadline};
        }
    }
}
