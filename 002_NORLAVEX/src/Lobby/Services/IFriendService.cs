/*
 * Manages friends: listing them, searching by name pattern, inviting, handling invites, removing,
 * and fetching suggested and Facebook-suggested friends.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Friends;

namespace NORLAVEX.Lobby.Services
{
    public interface IFriendService
    {
        /// <summary>
        /// GetFriendList, GetInvites and the accept, reject and cancel calls take no callbacks, so
        /// callers get no direct result from them.
        /// </summary>
        void GetFriendList();
        void SearchByName(string namePattern, Action<List<SuggestedFriend>> success, Action fail);
        void SendInvite(string characterId, Action success, Action fail);
        void GetInvites();
        void AcceptInvite(string inviteId);
        void RejectInvite(string inviteId);
        void CancelInvite(string inviteId);
        void RemoveFriend(string friendId, Action success, Action fail);
        void GetSuggestedFriends(Action<List<SuggestedFriend>> success, Action fail);
        void GetSuggestedFacebookFriends(Action<List<SuggestedFacebookFriend>> success, Action fail);
    }
}
