/*
 * Covers friend search, the invite lifecycle and the friend list under social/friend. Reads
 * (invite status, the friend list and suggestions) use GetRequest with an empty body. Each action
 * posts a small request object that carries a single pattern or id. Accept, cancel and reject take
 * an invite id, SendInvite takes a character id and RemoveFriend takes a friend id. Callbacks are
 * forwarded unchanged.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public class FriendProxy : Proxy, IFriendProxy
    {
        protected override string RootPath => "social/friend";
        
        #region Search
        public void SearchByName(string namePattern, Action<CharacterSearchByNameResponse> success, Action<IErrorInfo> fail)
        {
            var request = new CharacterSearchByNameRequest { Pattern = namePattern };
            // Search is a POST with the pattern in a JSON body, unlike the GET reads below, which
            // send an empty body.
            PostWaitableRequest("search/name", request.ToJson(), success, fail);
        }
        #endregion

        #region Friend Invites
        public void GetInvitesStatus(Action<FriendInvitesStatusResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("invites/status", string.Empty, success, fail);
        }

        public void SendInvite(string characterId, Action<FriendInviteResponse> success, Action<IErrorInfo> fail)
        {
            var request = new FriendInviteRequest { CharacterId = characterId };
            // SendInvite addresses a character id and returns a FriendInviteResponse. The three
            // invite operations below take an invite id and report only success or failure.
            PostWaitableRequest("invite", request.ToJson(), success, fail);
        }

        public void AcceptInvite(string inviteId, Action success, Action<IErrorInfo> fail)
        {
            var request = new FriendInviteAcceptRequest { InviteId = inviteId };
            PostWaitableRequest("invite/accept", request.ToJson(), success, fail);
        }

        public void CancelInvite(string inviteId, Action success, Action<IErrorInfo> fail)
        {
            var request = new FriendInviteCancelRequest { InviteId = inviteId };
            PostWaitableRequest("invite/cancel", request.ToJson(), success, fail);
        }

        public void RejectInvite(string inviteId, Action success, Action<IErrorInfo> fail)
        {
            var request = new FriendInviteRejectRequest { InviteId = inviteId };
            PostWaitableRequest("invite/reject", request.ToJson(), success, fail);
        }
        #endregion

        #region Friend
        public void GetFriendList(Action<FriendGetAllResponse> success, Action<IErrorInfo> fail)
        {
            // The whole list is fetched in one request from the "all" sub-path, with no paging
            // parameters.
            GetRequest("all", string.Empty, success, fail);
        }

        public void RemoveFriend(string friendId, Action success, Action<IErrorInfo> fail)
        {
            var request = new FriendRemoveRequest { FriendId = friendId };
            // Removal takes a friend id, not an invite id, and returns no body to the caller.
            PostWaitableRequest("remove", request.ToJson(), success, fail);
        }

        public void GetSuggestedFriends(Action<FriendGetSuggestedResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("suggested", string.Empty, success, fail);
        }
        #endregion

        protected override void OnDispose()
        {
        }
    }
}
