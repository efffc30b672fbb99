/*
 * Connects the squad block's texts and buttons to a team service and a lobby model, which arrive
 * through Initialize rather than by injection. BindComponents must therefore run before
 * Initialize, and Initialize before any ready click. Initialize can be called again: it clears the
 * earlier subscriptions and replaces the button listeners, so the block follows only the latest
 * service and model. The selected mode drives visibility and team creation, the team stream drives
 * the member list and the status stream drives the status text. OnDestroy releases all of them.
 */
using System.Linq;
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Popups.Friends;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Screens.Domain;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using TMPro;
using UniRx;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Character.Squad
{
    /// <summary>
    /// The lobby's team block, shown while squad mode is selected: the team's members with their
    /// states, the block's status and the ready button. Selecting squad mode without a team
    /// creates one; the invite button opens the friends popup, where friends are invited to it, and
    /// the leave button leaves it.
    /// </summary>
    public sealed class LobbySquadPresenter : ViewPresenter
    {
        private TextMeshProUGUI _teammatesText;
        private TextMeshProUGUI _statusText;
        private Button _readyButton;
        private Button _inviteButton;
        private Button _leaveButton;

        [Inject, UsedImplicitly] private ViewFacade _viewFacade;

        private ITeamService _teamService;
        private SignalBus _signalBus;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public override void BindComponents()
        {
            BindComponent("Teammates", out _teammatesText);
            BindComponent("Status", out _statusText);
            BindComponent("ReadyButton", out _readyButton);
            BindComponent("InviteButton", out _inviteButton);
            BindComponent("LeaveButton", out _leaveButton);
        }

        public void Initialize(ITeamService teamService, ILobbyModel lobbyModel, ILobbyProfileModel lobbyProfile, SignalBus signalBus)
        {
            _teamService = teamService;
            _signalBus = signalBus;
            // Drops the subscriptions from an earlier Initialize, so a second call does not leave
            // two sets of handlers writing to the same texts.
            _disposables.Clear();
            // Removing before adding keeps OnReadyClick from being added twice over repeated
            // calls. The lambdas below can't be removed by reference, so those buttons are cleared
            // with RemoveAllListeners instead.
            _readyButton.onClick.RemoveListener(OnReadyClick);
            _readyButton.onClick.AddListener(OnReadyClick);
            _inviteButton.onClick.RemoveAllListeners();
            _inviteButton.onClick.AddListener(() => _viewFacade.OpenPopup<FriendsPopup>());
            _leaveButton.onClick.RemoveAllListeners();
            _leaveButton.onClick.AddListener(() => teamService.LeaveTeam());

            lobbyModel.SelectedGameMode.Subscribe(mode =>
            {
                gameObject.SetActive(mode == GameMode.Squad);
                // A team is created only when squad mode is chosen and none exists yet, so coming
                // back to squad mode with a team kept creates no second one.
                if (mode == GameMode.Squad && teamService.Team.Value == null)
                {
                    teamService.CreateTeam(null);
                }
            }).AddTo(_disposables);
            // With no team, or a team without a teammates list, only the player's own name is
            // shown. Otherwise there is one line per teammate: the name, a space, then the status.
            teamService.Team.Subscribe(team => _teammatesText.text = team?.Teammates == null ? lobbyProfile.Name.Value
                : string.Join("\n", team.Teammates.Select(t => t.Name + " " + t.Status))).AddTo(_disposables);
            teamService.TeamStatus.Subscribe(status => _statusText.text = status.ToString()).AddTo(_disposables);
        }

        protected override void OnDestroy()
        {
            _readyButton.onClick.RemoveListener(OnReadyClick);
            _disposables.Dispose();
            base.OnDestroy();
        }

        private void OnReadyClick()
        {
            _signalBus.Fire(new ButtonClickSignal {ButtonName = "LobbySquadReady"});
            // Sends the opposite of the service's current ready flag, so each click toggles
            // readiness.
            _teamService.SetReady(!_teamService.IsReady);
        }
    }
}
