/*
 * Declares friend server calls: search by name, invite status, sending, accepting, cancelling and
 * rejecting invites, listing and removing friends, and suggestions.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IFriendProxy
    {
        void SearchByName(string namePattern,
            Action<CharacterSearchByNameResponse> success,
            Action<IErrorInfo> fail);

        void GetInvitesStatus(Action<FriendInvitesStatusResponse> success, Action<IErrorInfo> fail);

        void SendInvite(string characterId,
            Action<FriendInviteResponse> success,
            Action<IErrorInfo> fail);

        /// <summary>
        /// These three calls act on an invite id, not a character id, and their success callbacks
        /// carry no data.
        /// </summary>
        void AcceptInvite(string inviteId, Action success, Action<IErrorInfo> fail);
        void CancelInvite(string inviteId, Action success, Action<IErrorInfo> fail);
        void RejectInvite(string inviteId, Action success, Action<IErrorInfo> fail);

        void GetFriendList(Action<FriendGetAllResponse> success, Action<IErrorInfo> fail);
        /// <summary>
        /// Removal is by friend id, and its success callback also carries no data.
        /// </summary>
        void RemoveFriend(string friendId, Action success, Action<IErrorInfo> fail);

        void GetSuggestedFriends(Action<FriendGetSuggestedResponse> success, Action<IErrorInfo> fail);
    }
}
