/*
 * Declares team calls for status, invites, readiness, creating and leaving a team, and sending,
 * accepting, rejecting or cancelling invites.
 */
using System;
using NORLAVEX.Lobby.Rest.Api.Team;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface ITeamProxy
    {
        void GetStatus(Action<TeamStatusResponse> success, Action fail);
        /// <summary>
        /// Only GetInvitesMy passes an IErrorInfo to its fail callback. Every other call here fails
        /// through a plain Action that carries no error details.
        /// </summary>
        void GetInvitesMy(Action<TeamInvitesResponse> success, Action<IErrorInfo> fail);
        void GetInvitesTheir(Action<TeamInvitesResponse> success, Action fail);
        void Ready(bool ready, Action success, Action fail);
        void CreateTeam(Action<TeamCreateResponse> success, Action fail);
        void LeaveTeam(Action success, Action fail);
        void Invite(string characterId, Action<TeamInviteResponse> success, Action fail);
        void AcceptInvite(string inviteId, Action<TeamInviteAcceptResponse> success, Action fail);
        void RejectInvite(string inviteId, Action success, Action fail);
        void CancelInvite(string inviteId, Action success, Action fail);
    }
}
