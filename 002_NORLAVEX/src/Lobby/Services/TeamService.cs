/*
 * Wraps the team proxy: each successful call updates the reactive squad, the sent or received
 * invitation lists, or the lobby team status from the server's answer. SetTeam is where every
 * squad change from the server goes through, and it resyncs TeamStatus with the player's own ready
 * flag unless a battle state is set. SetReady reloads the status after the server accepts, so the
 * squad shows the new ready flags. Failures are logged through Warning, except CancelInvite, which
 * hands them to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Screens;
using UniRx;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// The player's squad as the server last reported it, the invitations sent and received, and
    /// the state of the lobby's team block. Squad mode opens after OpensAfterBattles battles.
    /// </summary>
    public sealed class TeamService : ITeamService
    {
        [Inject, UsedImplicitly] private readonly ITeamProxy _teamProxy;
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;

        /// <summary>
        /// Null while the player has no squad, for example after LeaveTeam.
        /// </summary>
        public ReactiveProperty<Team> Team { get; } = new ReactiveProperty<Team>();
        /// <summary>
        /// Reactive so views follow each add and removal; InvitationsToTeam below is a plain list,
        /// and its refresh is signalled only through the success callback of GetInvitations.
        /// </summary>
        public ReactiveCollection<TeamInvite> SentInvitations { get; } = new ReactiveCollection<TeamInvite>();
        public ReactiveProperty<LobbyTeamStatus> TeamStatus { get; set; } = new ReactiveProperty<LobbyTeamStatus>(LobbyTeamStatus.NotReady);
        public List<TeamInvite> InvitationsToTeam { get; } = new List<TeamInvite>();

        /// <summary>
        /// False with no squad, or when the player's character id is not among the teammates.
        /// </summary>
        public bool IsReady => Me?.Status == TeammateStatus.Ready;

        /// <summary>
        /// A missing leaderboard item counts as zero battles; for example, 4 battles against
        /// OpensAfterBattles 5 gives false, while missing squad settings give 0 and open the mode
        /// for everyone.
        /// </summary>
        public bool IsCanPlayMode => (_lobbyProfile.LeaderboardItemModel?.TotalBattles ?? 0) >= OpensAfterBattles;

        public int OpensAfterBattles => _designSnapshot.CommonSquadSettings?.OpensAfterBattles ?? 0;

        /// <summary>
        /// A team of one is never ready: there must be someone to play with.
        /// </summary>
        public bool IsAllTeammatesReady => Team.Value?.Teammates != null && Team.Value.Teammates.Count > 1 &&
                                           Team.Value.Teammates.All(t => t.Status == TeammateStatus.Ready);

        /// <summary>
        /// The player is found by matching the profile's character id against teammate ids.
        /// </summary>
        private Teammate Me => Team.Value?.Teammates?.FirstOrDefault(t => t.Id == _lobbyProfile.CharacterId.Value);

        public void Initialize()
        {
        }

        /// <summary>
        /// Only the invitation lists are cleared; Team and TeamStatus keep their values.
        /// </summary>
        public void Dispose()
        {
            SentInvitations.Clear();
            InvitationsToTeam.Clear();
        }

        public void GetStatus()
        {
            // A null Team in the response goes through SetTeam as having no squad.
            _teamProxy.GetStatus(response => SetTeam(response.Team), () => Warning("status"));
        }

        public void GetInvitations(Action success)
        {
            _teamProxy.GetInvitesTheir(response =>
            {
                InvitationsToTeam.Clear();
                // The list is replaced as a whole; null invites give an empty list.
                InvitationsToTeam.AddRange(response.Invites ?? new List<TeamInvite>());
                success?.Invoke();
            }, () => Warning("received invitations"));
        }

        public void GetInvites()
        {
            _teamProxy.GetInvitesMy(response =>
            {
                // Cleared and then refilled one item at a time, so subscribers see a reset
                // followed by one add per invite.
                SentInvitations.Clear();
                (response.Invites ?? new List<TeamInvite>()).ForEach(SentInvitations.Add);
            }, error => Warning("sent invitations"));
        }

        public void CreateTeam(Action success)
        {
            _teamProxy.CreateTeam(response =>
            {
                SetTeam(response.Team);
                success?.Invoke();
            }, () => Warning("create"));
        }

        public void SetReady(bool ready)
        {
            _teamProxy.Ready(ready, () =>
            {
                // The status first takes the requested flag; the GetStatus that follows resyncs it
                // from the server's view through SetTeam.
                TeamStatus.Value = ready ? LobbyTeamStatus.Ready : LobbyTeamStatus.NotReady;
                GetStatus();
            }, () => Warning("ready"));
        }

        public void Invite(string characterId)
        {
            _teamProxy.Invite(characterId, response =>
            {
                // An answer without an invite adds nothing.
                if (response.Invite != null)
                {
                    SentInvitations.Add(response.Invite);
                }
            }, () => Warning("invite"));
        }

        public void LeaveTeam(Action onSuccess = null)
        {
            _teamProxy.LeaveTeam(() =>
            {
                // Passing null forces NotReady whatever battle state was set.
                SetTeam(null);
                SentInvitations.Clear();
                onSuccess?.Invoke();
            }, () => Warning("leave"));
        }

        public void AcceptInvite(TeamInvite invite, Action onSuccess)
        {
            _teamProxy.AcceptInvite(invite.Id, response =>
            {
                // Removal is by reference, so the invite must be the object taken from
                // InvitationsToTeam.
                InvitationsToTeam.Remove(invite);
                SetTeam(response.Team);
                onSuccess?.Invoke();
            }, () => Warning("accept"));
        }

        public void RejectInvite(TeamInvite invite, Action onSuccess)
        {
            _teamProxy.RejectInvite(invite.Id, () =>
            {
                InvitationsToTeam.Remove(invite);
                onSuccess?.Invoke();
            }, () => Warning("reject"));
        }

        public void CancelInvite(string inviteId, Action success, Action fail)
        {
            _teamProxy.CancelInvite(inviteId, () =>
            {
                // Looked up by id once the server confirms; success is called even when the invite
                // is not in the list.
                var invite = SentInvitations.FirstOrDefault(i => i.Id == inviteId);
                if (invite != null)
                {
                    SentInvitations.Remove(invite);
                }

                success?.Invoke();
            }, fail);
        }

        /// <summary>
        /// Leaving a team, or joining one not ready, puts the block back to NotReady; the states
        /// of a starting battle (searching, connecting...) are left to those who set them.
        /// </summary>
        private void SetTeam(Team team)
        {
            Team.Value = team;
            // Example: with TeamStatus Searching and a non-null team the status is left alone,
            // while a null team always resets it.
            if (team == null || TeamStatus.Value == LobbyTeamStatus.Ready || TeamStatus.Value == LobbyTeamStatus.NotReady)
            {
                // The player's own teammate status decides the value, so a squad where the player
                // is Ready gives Ready whatever the others are.
                TeamStatus.Value = IsReady ? LobbyTeamStatus.Ready : LobbyTeamStatus.NotReady;
            }
        }

        private void Warning(string call)
        {
            // Only the name of the failed call is logged; the error details are not passed in.
            LogService.Warning(this, LogType.Network, "Team {0} request failed", call);
        }
    }
}
