/*
 * Builds the friends list as one flat column of FriendItemView rows. Whenever the friend list, the
 * invites or the team change, Rebuild destroys every row and recreates them in a fixed order:
 * incoming invites, friends, outgoing invites, candidates. Candidates from the two suggestion
 * sources and from name searches are merged by id into _candidates. Accepting an invite stores its
 * id, and the next incoming-invites change that no longer contains it triggers a fresh friend list
 * request. Subscriptions live in _disposables until OnDestroy.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Friends;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Services;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.Friends
{
    /// <summary>
    /// The friends popup, opened from the lobby's friends button (hidden for now) and from the squad
    /// block: invites received (accept, reject), friends (remove, or invite to the player's squad),
    /// invites sent (cancel), and characters to invite: the server's and Facebook's suggestions, or
    /// the hits of a search by name of at least the design's MinSymbolsForSearchingByName.
    /// </summary>
    public sealed class FriendsPopup : WindowPresenter
    {
        /// <summary>
        /// Resource path of the row prefab that CreateItem instantiates under _content.
        /// </summary>
        private const string ItemPath = "Prefabs/Items/FriendItem";

        [Inject, UsedImplicitly] private IFriendService _friendService;
        [Inject, UsedImplicitly] private IFriendList _friendList;
        [Inject, UsedImplicitly] private ITeamService _teamService;
        [Inject, UsedImplicitly] private ILobbyNotificationInfo _lobbyNotificationInfo;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private DiContainer _container;

        private TMP_InputField _searchInput;
        private Button _searchButton;
        private Transform _content;

        /// <summary>
        /// Copies of the last suggestions or search hits: the service takes its pooled items back
        /// after the callback.
        /// </summary>
        private readonly List<CharacterInfoDto> _candidates = new List<CharacterInfoDto>();
        /// <summary>
        /// Holds every subscription made in OnStart; disposed in OnDestroy so no callback rebuilds
        /// a destroyed popup.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        /// <summary>
        /// Id of the invite the player last accepted, kept until that invite leaves the incoming
        /// list.
        /// </summary>
        private string _acceptedInviteId;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("SearchInputField", out _searchInput);
            BindComponent("SearchButton", out _searchButton);
            BindComponent("Content", out _content);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _searchButton.onClick.AddListener(OnSearch);
            // ObserveCountChanged fires only when a collection's size changes, so these lists
            // trigger a rebuild on additions and removals.
            _friendList.Friends.ObserveCountChanged().Subscribe(count => Rebuild()).AddTo(_disposables);
            _friendList.OutgoingInvites.ObserveCountChanged().Subscribe(count => Rebuild()).AddTo(_disposables);
            _friendList.IncomingInvites.ObserveCountChanged().Subscribe(count => OnIncomingInvitesChanged()).AddTo(_disposables);
            _teamService.Team.Subscribe(team => Rebuild()).AddTo(_disposables);
            // Opening the popup clears the lobby's friends-updated flag.
            _lobbyNotificationInfo.FriendsUpdated.Value = false;

            _friendService.GetFriendList();
            _friendService.GetInvites();
            // Both suggestion sources feed ShowCandidates, which merges them by id. Failure
            // callbacks are null, so a failed request leaves the list as it is.
            _friendService.GetSuggestedFriends(ShowCandidates, null);
            _friendService.GetSuggestedFacebookFriends(friends => ShowCandidates(friends.Cast<SuggestedFriend>().ToList()), null);
        }

        protected override void OnDestroy()
        {
            _searchButton.onClick.RemoveListener(OnSearch);
            _disposables.Dispose();
            base.OnDestroy();
        }

        private void OnSearch()
        {
            // Null input counts as empty, and surrounding spaces are trimmed. The candidates are
            // cleared first, so a too-short pattern also drops the suggestions. Example: with a
            // minimum of 3, "ab " becomes "ab", which is too short, so the list is redrawn with no
            // candidates and no request is sent.
            var pattern = (_searchInput.text ?? string.Empty).Trim();
            _candidates.Clear();
            if (pattern.Length < _designSnapshot.SocialSettings.MinSymbolsForSearchingByName)
            {
                Rebuild();
                return;
            }

            // Rebuild is the third argument, so if the service calls it, the cleared candidate
            // list is drawn.
            _friendService.SearchByName(pattern, ShowCandidates, Rebuild);
        }

        private void ShowCandidates(List<SuggestedFriend> friends)
        {
            // A friend whose id is already a candidate is skipped, so overlapping sources or
            // repeated callbacks add no duplicate rows.
            foreach (var friend in friends.Where(f => _candidates.All(c => c.Id != f.Id.Value)))
            {
                _candidates.Add(new CharacterInfoDto {Id = friend.Id.Value, Name = friend.Nickname.Value, Level = friend.Level.Value});
            }

            Rebuild();
        }

        /// <summary>
        /// An invite the player accepted leaves the list once the server took it: the new friend is
        /// then read.
        /// </summary>
        private void OnIncomingInvitesChanged()
        {
            // The accepted invite has disappeared from the incoming list only when every remaining
            // invite has a different id.
            if (_acceptedInviteId != null && _friendList.IncomingInvites.All(i => i.Id != _acceptedInviteId))
            {
                _acceptedInviteId = null;
                _friendService.GetFriendList();
            }

            Rebuild();
        }

        private void Rebuild()
        {
            // Subscriptions and service callbacks can reach Rebuild; it does nothing once the
            // popup is destroyed.
            if (IsDestroy)
            {
                return;
            }

            // Every row is recreated on each rebuild, and old rows leave with their listeners.
            _content.DestroyChildren();

            // ToList iterates a snapshot, so the collection can change while rows are built.
            foreach (var invite in _friendList.IncomingInvites.ToList())
            {
                var item = CreateItem();
                item.AcceptButton.onClick.AddListener(() =>
                {
                    // The id is stored before the request, so OnIncomingInvitesChanged can
                    // recognise the removal.
                    _acceptedInviteId = invite.Id;
                    _friendService.AcceptInvite(invite.Id);
                });
                item.RejectButton.onClick.AddListener(() => _friendService.RejectInvite(invite.Id));
                item.ApplyModel(invite.Name, invite.Level, "Invite", item.AcceptButton, item.RejectButton);
            }

            // Null when there is no team or no teammate list; canJoinSquad is then false for every
            // friend.
            var teammates = _teamService.Team.Value?.Teammates?.Select(t => t.Id).ToList();
            foreach (var friend in _friendList.Friends.ToList())
            {
                var id = friend.Id.Value;
                var item = CreateItem();
                item.RemoveButton.onClick.AddListener(() => _friendService.RemoveFriend(id, null, null));
                item.SquadButton.onClick.AddListener(() => _teamService.Invite(id));
                // The squad button is offered only when a team exists, the friend is not in it,
                // and no sent team invitation targets them.
                var canJoinSquad = teammates != null && !teammates.Contains(id) && _teamService.SentInvitations.All(i => i.Character?.Id != id);
                item.ApplyModel(friend.Nickname.Value, friend.Level.Value, friend.Status.Value.ToString(), item.RemoveButton,
                    canJoinSquad ? item.SquadButton : null);
            }

            foreach (var invite in _friendList.OutgoingInvites.ToList())
            {
                // A recipient who is not among the candidates is shown by id, with a default level
                // of 0.
                var recipient = _candidates.FirstOrDefault(c => c.Id == invite.RecipientId) ?? new CharacterInfoDto {Name = invite.RecipientId};
                var item = CreateItem();
                item.CancelButton.onClick.AddListener(() => _friendService.CancelInvite(invite.Id));
                item.ApplyModel(recipient.Name, recipient.Level, "Invited", item.CancelButton);
            }

            // Candidates who are already friends or already invited are left out, so each
            // character appears in one section only.
            foreach (var candidate in _candidates.Where(c => _friendList.Friends.All(f => f.Id.Value != c.Id)
                                                             && _friendList.OutgoingInvites.All(i => i.RecipientId != c.Id)))
            {
                var item = CreateItem();
                // GetInvites is passed as the success callback, so after sending, the outgoing
                // invites are read again and the candidate moves to the invited section.
                item.InviteButton.onClick.AddListener(() => _friendService.SendInvite(candidate.Id, _friendService.GetInvites, null));
                item.ApplyModel(candidate.Name, candidate.Level, string.Empty, item.InviteButton);
            }
        }

        private FriendItemView CreateItem()
        {
            // Instantiated through the container, so the row gets its injections, and parented to
            // _content so DestroyChildren clears it.
            return _container.InstantiatePrefabResourceForComponent<FriendItemView>(ItemPath, _content);
        }
    }
}
