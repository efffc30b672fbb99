/*
 * Holds the team, sent invitations and lobby team status as UniRx reactive values, and exposes
 * calls to create, leave and ready a team and to send and answer invites. Zenject initializes and
 * disposes it.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Screens;
using UniRx;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public interface ITeamService : IInitializable, IDisposable
    {
        ReactiveProperty<Team> Team { get; }
        ReactiveCollection<TeamInvite> SentInvitations { get; }
        /// <summary>
        /// TeamStatus has a setter, so other code can change the reactive status directly.
        /// </summary>
        ReactiveProperty<LobbyTeamStatus> TeamStatus { get; set; }
        /// <summary>
        /// InvitationsToTeam is a plain List, so unlike SentInvitations it raises no change events.
        /// </summary>
        List<TeamInvite> InvitationsToTeam { get; }

        bool IsReady { get; }
        bool IsCanPlayMode { get; }
        int OpensAfterBattles { get; }
        bool IsAllTeammatesReady { get; }
        void GetStatus();
        void GetInvitations(Action success);
        void GetInvites();
        void CreateTeam(Action success);
        void SetReady(bool ready);
        void Invite(string characterId);

        void LeaveTeam(Action onSuccess = null);
        void AcceptInvite(TeamInvite invite, Action onSuccess);
        void RejectInvite(TeamInvite invite, Action onSuccess);
        void CancelInvite(string inviteId, Action success, Action fail);
    }
}
