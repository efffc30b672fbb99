/*
 * Connects the lobby's friend features to a REST friend proxy and keeps the shared friend list
 * model in step with the server. Each public method starts an asynchronous proxy call and finishes
 * in a callback that either updates the injected friend list (friends, incoming and outgoing
 * invites) or hands results to the caller's success or fail delegate. Invite and suggestion
 * objects come from pools and are despawned when a list is rebuilt or an entry is removed.
 * Suggestion results are filled, passed to the caller, then despawned at once, so callers must
 * read them inside the callback. Facebook suggestions chain three calls: Facebook friends, a
 * Facebook-to-character id mapping, then character info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Friends;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using Zenject;
using Friend = NORLAVEX.Friends.Friend;
using FriendInvite = NORLAVEX.Friends.FriendInvite;

namespace NORLAVEX.Lobby.Services
{
    public class FriendService : IFriendService
    {
        /// <summary>
        /// Filled by Zenject field injection; UsedImplicitly keeps code analysis from flagging
        /// these fields as never assigned.
        /// </summary>
        [Inject, UsedImplicitly] private IFriendProxy _friendProxy;
        [Inject, UsedImplicitly] private IFriendList _friendList;
        [Inject, UsedImplicitly] private IFacebookService _facebookService;
        [Inject, UsedImplicitly] private ILobbyStatisticsService _lobbyStatisticsService;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private ILobbyNotificationInfo _lobbyNotificationInfo;
        [Inject, UsedImplicitly] private FriendInvite.Pool _invitePool;
        [Inject, UsedImplicitly] private SuggestedFriend.Pool _suggestedFriendPool;
        [Inject, UsedImplicitly] private SuggestedFacebookFriend.Pool _suggestedFacebookFriendPool;

        /// <summary>
        /// Reused buffers holding pooled suggestion objects only for the span of one success
        /// callback; they are empty between calls.
        /// </summary>
        private readonly List<SuggestedFriend> _suggestedFriends;
        private readonly List<SuggestedFacebookFriend> _suggestedFacebookFriends;

        public FriendService()
        {
            _suggestedFriends = new List<SuggestedFriend>();
            _suggestedFacebookFriends = new List<SuggestedFacebookFriend>();
        }

        /// <summary>
        /// Gives no result to the caller. Success merges into the friend list and marks it
        /// initialized, and failure only logs.
        /// </summary>
        public void GetFriendList()
        {
            _friendProxy.GetFriendList(OnGetFriendsSuccess, OnGetFriendsFail);
        }

        public void SearchByName(string namePattern, Action<List<SuggestedFriend>> success, Action fail)
        {
            void OnSearchSuccess(CharacterSearchByNameResponse successResponse)
            {
                // Returns any objects left over from an earlier result to the pool before filling
                // the buffer again.
                ClearSuggestedFriends();

                foreach (CharacterSearch characterInfo in successResponse.Characters)
                {
                    SuggestedFriend suggestedFriend = _suggestedFriendPool.Spawn();
                    suggestedFriend.Id.Value = characterInfo.Id;
                    suggestedFriend.Nickname.Value = characterInfo.Name;
                    suggestedFriend.Level.Value = characterInfo.Level;
                    _suggestedFriends.Add(suggestedFriend);
                }

                // The caller gets the shared buffer itself. Its items are despawned and the list
                // emptied on the next line, so neither may be kept after the callback returns.
                success?.Invoke(_suggestedFriends);
                ClearSuggestedFriends();
            }

            void OnSearchFail(IErrorInfo failResponse)
            {
                // Error details are dropped; the caller only learns that the search failed.
                fail?.Invoke();
            }

            _friendProxy.SearchByName(namePattern, OnSearchSuccess, OnSearchFail);
        }

        public void SendInvite(string characterId, Action success, Action fail)
        {
            void OnSendInviteSuccess(FriendInviteResponse response)
            {
                success?.Invoke();
            }

            void OnSendInviteFail(IErrorInfo errorInfo)
            {
                fail?.Invoke();
            }

            // Only reports the outcome; the outgoing invite list is not touched here and is
            // rebuilt by GetInvites.
            _friendProxy.SendInvite(characterId, OnSendInviteSuccess, OnSendInviteFail);
        }

        public void GetInvites()
        {
            // Results go to OnGetInvitesSuccess, which rebuilds both invite lists.
            _friendProxy.GetInvitesStatus(OnGetInvitesSuccess, OnGetInvitesFail);
        }

        public void AcceptInvite(string inviteId)
        {
            // The local functions below the return are the callbacks. On success the matching
            // invite leaves the incoming list, and on failure the id is only logged; the caller
            // gets no callback either way.
            _friendProxy.AcceptInvite(inviteId, OnSuccess, OnFail);
            return;
            
            void OnSuccess()
            {
                FriendInvite desiredFriendInvite = _friendList.IncomingInvites.FirstOrDefault(f => f.Id == inviteId);
                _friendList.IncomingInvites.Remove(desiredFriendInvite);
            }

            void OnFail(IErrorInfo errorInfo)
            {
                LogService.Log(this, LogType.Social, "Could not accept invite from friend: {0}", inviteId);
            }
        }
        
        public void RejectInvite(string inviteId)
        {
            // On success RemoveInvite drops the invite from the incoming list and despawns it;
            // failure is only logged.
            _friendProxy.RejectInvite(inviteId, () => RemoveInvite(_friendList.IncomingInvites, inviteId),
                errorInfo => LogService.Log(this, LogType.Social, "Could not reject invite: {0}", inviteId));
        }

        public void CancelInvite(string inviteId)
        {
            // Same as rejecting, but the invite is looked up in the outgoing list, since only the
            // sender can cancel.
            _friendProxy.CancelInvite(inviteId, () => RemoveInvite(_friendList.OutgoingInvites, inviteId),
                errorInfo => LogService.Log(this, LogType.Social, "Could not cancel invite: {0}", inviteId));
        }

        public void RemoveFriend(string friendId, Action success, Action fail)
        {
            _friendProxy.RemoveFriend(friendId, OnSuccess, OnFail);
            return;
            
            void OnSuccess()
            {
                // Friends are matched on Id.Value. If no local entry matches, the list stays
                // unchanged but success is still reported.
                Friend desiredFriend = _friendList.Friends.FirstOrDefault(f => f.Id.Value == friendId);
                if (desiredFriend != null)
                {
                    _friendList.Friends.Remove(desiredFriend);
                }

                success?.Invoke();
            }

            void OnFail(IErrorInfo errorInfo)
            {
                fail?.Invoke();
            }
        }

        public void GetSuggestedFriends(Action<List<SuggestedFriend>> success, Action fail)
        {
            _friendProxy.GetSuggestedFriends(OnSuccess, OnFail);
            return;

            void OnSuccess(FriendGetSuggestedResponse successResponse)
            {
                // Despawns any leftover suggestions first, as in SearchByName; the buffer is again
                // emptied right after success runs.
                ClearSuggestedFriends();

                foreach (CharacterInfoDto friendDto in successResponse.SuggestedFriends)
                {
                    SuggestedFriend potentialFriend = _suggestedFriendPool.Spawn();
                    potentialFriend.Id.Value = friendDto.Id;
                    potentialFriend.Nickname.Value = friendDto.Name;
                    potentialFriend.Level.Value = friendDto.Level;
                    _suggestedFriends.Add(potentialFriend);
                }

                success?.Invoke(_suggestedFriends);
                ClearSuggestedFriends();
            }

            void OnFail(IErrorInfo failResponse)
            {
                fail?.Invoke();
            }
        }

        public void GetSuggestedFacebookFriends(Action<List<SuggestedFacebookFriend>> success, Action fail)
        {
            // Each nested callback captures the previous step's result: fbFriendList is needed
            // later for Facebook names, and mapping links Facebook ids to character ids.
            void FbSuccess(List<FacebookService.FacebookFriend> fbFriendList)
            {
                string[] fbFriendsIds = fbFriendList.Select(f => f.Id).ToArray();

                void FbCharacterMappingSuccess(Dictionary<string, string> mapping)
                {
                    // Mapping keys are Facebook ids and values are character ids; only the
                    // character ids are sent for character info.
                    string[] charIds = mapping.Values.ToArray();

                    void OnGetCharInfoSuccess(CharacterInfoDto[] charactersInfo)
                    {
                        ClearSuggestedFacebookFriends();

                        // A mapped character is suggested only if it is not already a friend and
                        // character info came back for it. For example, with mapping {a:1, b:2},
                        // friend 1 and info for 2, only character 2 is suggested.
                        foreach (KeyValuePair<string, string> pair in mapping)
                        {
                            var characterId = pair.Value;
                            var alreadyFriend = _friendList.Friends.Any(f => f.Id.Value == characterId);

                            //Not in friend list yet
                            if (!alreadyFriend)
                            {
                                string fbId = pair.Key;
                                CharacterInfoDto characterInfo = Array.Find(charactersInfo, e => e.Id == characterId);
                                if (characterInfo == null)
                                {
                                    continue;
                                }
                                FacebookService.FacebookFriend fbFriend = fbFriendList.Find(f => f.Id == fbId);

                                SuggestedFacebookFriend suggestedFacebookFriend = _suggestedFacebookFriendPool.Spawn();
                                suggestedFacebookFriend.Id.Value = characterInfo.Id;
                                suggestedFacebookFriend.Nickname.Value = characterInfo.Name;
                                suggestedFacebookFriend.Level.Value = characterInfo.Level;
                                // If the mapped Facebook id is not in fbFriendList, both Facebook
                                // fields are set to null rather than skipping the entry.
                                suggestedFacebookFriend.FacebookId.Value = fbFriend?.Id;
                                suggestedFacebookFriend.FacebookName.Value = fbFriend?.Name;
                                _suggestedFacebookFriends.Add(suggestedFacebookFriend);
                            }
                        }

                        // As with the other suggestion lists, the buffer and its items are
                        // reclaimed as soon as success returns.
                        success?.Invoke(_suggestedFacebookFriends);
                        ClearSuggestedFacebookFriends();
                    }

                    _lobbyStatisticsService.GetCharactersInfo(
                        charIds,
                        OnGetCharInfoSuccess,
                        fail: () => { fail?.Invoke(); });
                }

                _lobbyStatisticsService.GetFacebookMapping(fbFriendsIds, FbCharacterMappingSuccess, errorInfo =>
                {
                    fail?.Invoke();
                });
            }

            // The caller's fail is passed straight through, so a Facebook failure, a mapping
            // failure or a character-info failure all reach the same delegate.
            _facebookService.GetFriends(FbSuccess, fail);
        }

        private void OnGetFriendsSuccess(FriendGetAllResponse response)
        {
            // Entries are only inserted or updated from the response. This loop never removes
            // friends missing from the response.
            foreach (Rest.Api.Model.Friend friendInfo in response.Friends)
            {
                Friend.OnlineStatus onlineStatus = GetOnlineStatus(friendInfo.Status);
                _friendList.InsertOrUpdate(friendInfo.Id, friendInfo.Name, friendInfo.Level, onlineStatus);
            }

            // Set only after a successful load, so observers of Initialized see the list after it
            // has been filled.
            _friendList.Initialized.Value = true;
        }

        private void OnGetFriendsFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Social, "Get friends fail.");
        }

        private void OnGetInvitesSuccess(FriendInvitesStatusResponse response)
        {
            // Outgoing invites are always rebuilt from the response, so the old ones go back to
            // the pool first.
            foreach (FriendInvite invite in _friendList.OutgoingInvites)
            {
                _invitePool.Despawn(invite);
            }

            _friendList.OutgoingInvites.Clear();

            // An empty response means no invites of either kind; the outgoing list is already
            // empty at this point.
            if (response.Invites.Length == 0)
            {
                ClearIncomingInvites();
                return;
            }

            var incomingInvites = new List<FriendInvite>();
            foreach (Rest.Api.Model.FriendInvite friendInvite in response.Invites)
            {
                FriendInvite invite = _invitePool.Spawn();
                invite.Id = friendInvite.Id;
                invite.SenderId = friendInvite.SenderId;
                invite.RecipientId = friendInvite.RecipientId;
                invite.Deadline = friendInvite.Deadline;

                // Invites the player sent are outgoing and are stored at once. Invites from others
                // wait for sender details before entering the incoming list.
                if (invite.SenderId == _lobbyProfile.CharacterId.Value)
                {
                    _friendList.OutgoingInvites.Add(invite);
                }
                else
                {
                    incomingInvites.Add(invite);
                }
            }

            if (incomingInvites.Count == 0)
            {
                ClearIncomingInvites();
                return;
            }

            // The notification flag is only raised here, never lowered. It turns on when the
            // incoming count differs from the current one, for example 2 shown and 3 received.
            // Equal counts with different invites leave it off.
            if (!_lobbyNotificationInfo.FriendsUpdated.Value)
            {
                _lobbyNotificationInfo.FriendsUpdated.Value = incomingInvites.Count != _friendList.IncomingInvites.Count;
            }

            string[] incomingSendersIds = incomingInvites.Select(invite => invite.SenderId).ToArray();

            void HandleCharactersInfo(CharacterInfoDto[] charactersInfo)
            {
                // The old incoming invites stay visible until sender info arrives, and then the
                // whole list is replaced.
                ClearIncomingInvites();

                foreach (FriendInvite incomingInvite in incomingInvites)
                {
                    CharacterInfoDto senderInfo = Array.Find(charactersInfo, info => info.Id == incomingInvite.SenderId);
                    // A sender missing from the info response gets an empty name and level 0
                    // instead of being dropped.
                    incomingInvite.Name = senderInfo?.Name ?? string.Empty;
                    incomingInvite.Level = senderInfo?.Level ?? 0;

                    _friendList.IncomingInvites.Add(incomingInvite);
                }
            }

            _lobbyStatisticsService.GetCharactersInfo(incomingSendersIds, HandleCharactersInfo, null);
        }

        private void OnGetInvitesFail(IErrorInfo errorInfo)
        {
            LogService.Log(this, LogType.Social, "Get all invites fail.");
        }

        /// <summary>
        /// An id that is not found is a no-op. A found invite is removed before being returned to
        /// the pool.
        /// </summary>
        private void RemoveInvite(ICollection<FriendInvite> invites, string inviteId)
        {
            FriendInvite invite = invites.FirstOrDefault(i => i.Id == inviteId);
            if (invite != null)
            {
                invites.Remove(invite);
                _invitePool.Despawn(invite);
            }
        }

        /// <summary>
        /// Despawns every item before clearing, so pooled objects are never dropped without being
        /// returned.
        /// </summary>
        private void ClearSuggestedFriends()
        {
            foreach (SuggestedFriend friend in _suggestedFriends)
            {
                _suggestedFriendPool.Despawn(friend);
            }

            _suggestedFriends.Clear();
        }

        private void ClearSuggestedFacebookFriends()
        {
            foreach (SuggestedFacebookFriend item in _suggestedFacebookFriends)
            {
                _suggestedFacebookFriendPool.Despawn(item);
            }

            _suggestedFacebookFriends.Clear();
        }

        private void ClearIncomingInvites()
        {
            foreach (FriendInvite invite in _friendList.IncomingInvites)
            {
                _invitePool.Despawn(invite);
            }

            _friendList.IncomingInvites.Clear();
        }

        /// <summary>
        /// Server Online becomes InLobby and InTeam becomes InSquad. Any status not listed falls
        /// back to Offline.
        /// </summary>
        private Friend.OnlineStatus GetOnlineStatus(FriendStatus status)
        {
            switch (status)
            {
                case FriendStatus.Offline:
                    return Friend.OnlineStatus.Offline;
                case FriendStatus.Online:
                    return Friend.OnlineStatus.InLobby;
                case FriendStatus.InTeam:
                    return Friend.OnlineStatus.InSquad;
                case FriendStatus.InBattle:
                    return Friend.OnlineStatus.InBattle;
            }

            return Friend.OnlineStatus.Offline;
        }
    }
}
