/*
 * Squad calls. Reads are plain GETs, ready toggling is a plain POST, and every change to
 * membership or invites is a waitable POST with the overlay. Every call except GetInvitesMy drops
 * the error detail and calls fail with no arguments. NetworkErrorSignal still fires for those
 * failures, because Proxy raises it before calling the wrapper.
 */
using System;
using NORLAVEX.Lobby.Rest.Api.Team;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// Squad calls under "team".
    /// </summary>
    public sealed class TeamProxy : Proxy, ITeamProxy
    {
        protected override string RootPath => "team";

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// The wrapper discards the IErrorInfo after Proxy has already fired NetworkErrorSignal for
        /// it.
        /// </summary>
        public void GetStatus(Action<TeamStatusResponse> success, Action fail)
        {
            GetRequest("status", string.Empty, success, error => fail?.Invoke());
        }

        public void GetInvitesMy(Action<TeamInvitesResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("invites/my", string.Empty, success, fail);
        }

        public void GetInvitesTheir(Action<TeamInvitesResponse> success, Action fail)
        {
            GetRequest("invites/their", string.Empty, success, error => fail?.Invoke());
        }

        public void Ready(bool ready, Action success, Action fail)
        {
            // One method covers both states by choosing the route: true posts to team/ready and
            // false to team/notready, each with an empty body.
            PostRequest(ready ? "ready" : "notready", string.Empty, success, error => fail?.Invoke());
        }

        public void CreateTeam(Action<TeamCreateResponse> success, Action fail)
        {
            // The create and leave requests set no fields, but they are still serialized, so the
            // body is their JSON rather than empty.
            PostWaitableRequest("create", new TeamCreateRequest().ToJson(), success, error => fail?.Invoke());
        }

        public void LeaveTeam(Action success, Action fail)
        {
            PostWaitableRequest("leave", new TeamLeaveRequest().ToJson(), success, error => fail?.Invoke());
        }

        public void Invite(string characterId, Action<TeamInviteResponse> success, Action fail)
        {
            PostWaitableRequest("invite", new TeamInviteRequest {CharacterId = characterId}.ToJson(), success, error => fail?.Invoke());
        }

        public void AcceptInvite(string inviteId, Action<TeamInviteAcceptResponse> success, Action fail)
        {
            // Accept, reject and cancel all send the same request type holding only the invite id;
            // only the route differs.
            PostWaitableRequest("invite/accept", new TeamInviteChangeRequest {InviteId = inviteId}.ToJson(), success, error => fail?.Invoke());
        }

        public void RejectInvite(string inviteId, Action success, Action fail)
        {
            PostWaitableRequest("invite/reject", new TeamInviteChangeRequest {InviteId = inviteId}.ToJson(), success, error => fail?.Invoke());
        }

        public void CancelInvite(string inviteId, Action success, Action fail)
        {
            PostWaitableRequest("invite/cancel", new TeamInviteChangeRequest {InviteId = inviteId}.ToJson(), success, error => fail?.Invoke());
        }
    }
}
