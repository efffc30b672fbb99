#region Using Declarations

using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Popups.Squad;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals.Room;
using UniRx;
using UnityEngine;
using Zenject;

#endregion

namespace NORLAVEX.Lobby.Screens
{
    /// <summary>
    /// Polls the squad server on fixed timers and, once every teammate has stayed ready for the
    /// configured ready time, asks the TordeRia service for a battle. All timers live in _disposables,
    /// so Dispose stops every poll.
    /// </summary>
    public sealed class LobbySquadChecker : IInitializable, IDisposable
    {
        /// <summary>
        /// The readiness counter grows by this step on each tick, so ready time is measured in 0.1
        /// s steps.
        /// </summary>
        private const float CheckInterval = 0.1f; //Sec
        private const float CheckIntervalTorderiaStatus = 1f;
        private const int TeamStatusRequestInterval = 3; // Sec
        private const int InvitationRequestInterval = 5; // Sec

        [Inject, UsedImplicitly] private ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private ITeamService _teamService;
        [Inject, UsedImplicitly] private ITorderiaService _torderiaService;
        [Inject, UsedImplicitly] private ILobbyService _lobbyService;
        [Inject, UsedImplicitly] private ViewManager _viewManager;
        [Inject, UsedImplicitly] private SignalBus _signalBus;
        [Inject, UsedImplicitly] private IRoomModel _roomModel;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;

        private readonly List<string> _viewedInvites = new List<string>();
        private CompositeDisposable _disposables;

        /// <summary>
        /// Both are read from design settings in Initialize, in seconds.
        /// </summary>
        private double _readyTime;
        private double _waitTime;
        private float _timeSpent;
        /// <summary>
        /// Set once a TordeRia status request has gone out, so only one request is sent per ready cycle.
        /// It is cleared only when the status goes back to NotReady.
        /// </summary>
        private bool _isGetTorderia = false;

        public void Initialize()
        {
            _readyTime = _designSnapshot.CommonSquadSettings.ReadyTime.TotalSeconds;
            _waitTime = _designSnapshot.CommonSquadSettings.WaitTime.TotalSeconds;

            _disposables = new CompositeDisposable();

            if (_teamService.IsCanPlayMode)
            {
                _teamService.GetInvites();
            }
            // The polls start only after the first invites request, and the status subscription
            // comes last.
            CheckInvitations();
            CheckTeamStatus();
            CheckOnStart();
            _teamService.TeamStatus.Subscribe(OnChangeTeamStatus).AddTo(_disposables);
        }

        public void Dispose()
        {
            _disposables.Dispose();
        }

        private void CheckTeamStatus()
        {
            if (_teamService.IsCanPlayMode)
            {
                _teamService.GetStatus();
            }

            // Repeat over Timer waits 3 s, fires once and then restarts, so there is one request
            // every 3 s for as long as a team exists and no battle is running.
            Observable.Repeat(Observable.Timer(TimeSpan.FromSeconds(TeamStatusRequestInterval))).Subscribe(t =>
            {
                if (_teamService.Team.Value != null && !_lobbyService.IsBattleExists)
                {
                    _teamService.GetStatus();
                }
            }).AddTo(_disposables);
        }

        private void CheckOnStart()
        {
            // Ticks every 0.1 s. Any tick where someone is not ready, or a battle exists, resets
            // the counter, so readiness has to be continuous.
            Observable.Repeat(Observable.Timer(TimeSpan.FromSeconds(CheckInterval))).Subscribe(t =>
            {
                if (_teamService.IsAllTeammatesReady && !_lobbyService.IsBattleExists)
                {
                    _timeSpent += CheckInterval;

                    // Checking the current value first means subscribers to TeamStatus see
                    // Connecting only once, not on every tick.
                    if (_timeSpent >= _readyTime && _teamService.TeamStatus.Value != LobbyTeamStatus.Connecting)
                    {
                        _teamService.TeamStatus.Value = LobbyTeamStatus.Connecting;
                    }

                    // The extra check against CheckIntervalTorderiaStatus means at least 1 s of
                    // readiness is needed even when the ready time is shorter. For example, with
                    // ReadyTime 0.5 s the request goes out on the tick that reaches 1 s or more
                    // (about ten ticks), not the one that reaches 0.5 s.
                    if (!_isGetTorderia && _timeSpent >= _readyTime && _timeSpent > CheckIntervalTorderiaStatus)
                    {
                        // The counter resets here, but _isGetTorderia stays true, so this block does
                        // not run again until NotReady.
                        _timeSpent = 0;
                        _isGetTorderia = true;
                        _torderiaService.GetStatus(OnGetBattleStatus);
                        return;
                    }
                }
                else
                {
                    _timeSpent = 0;
                }
            }).AddTo(_disposables);
        }

        private void CheckInvitations()
        {
            if (!_lobbyService.IsBattleExists && _teamService.IsCanPlayMode)
            {
                _teamService.GetInvitations(OnGetInvitation);
            }

            Observable.Repeat(Observable.Timer(TimeSpan.FromSeconds(InvitationRequestInterval))).Subscribe(t =>
            {
                if (!_lobbyService.IsBattleExists && _teamService.IsCanPlayMode)
                {
                    _teamService.GetInvitations(OnGetInvitation);
                }
            }).AddTo(_disposables);
        }

        private void OnGetBattleStatus(Rest.Api.TorderiaStatusResponse responce)
        {
            // Only a team-battle room leads to matchmaking. Any other result is ignored.
            if (responce.Room != null && responce.Room.Mode == Design.Model.Enums.GameMode.Squad)
            {
                _signalBus.Fire(new FindRoomSignal() { GameMode = Design.Model.Enums.GameMode.Squad });
            }
        }

        private void OnGetInvitation()
        {
            // Only the first pending invite is handled per response. The rest wait for later
            // polls.
            var invite = _teamService.InvitationsToTeam.FirstOrDefault(i => !_viewedInvites.Contains(i.Id));
            // Ids that have already been shown are never shown again, even if the server keeps
            // returning them.
            if (invite != null && !_viewedInvites.Contains(invite.Id))
            {
                _viewedInvites.Add(invite.Id);
                _teamService.InvitationsToTeam.Remove(invite);

                var popup = _viewManager.GetLayerById(ViewLayers.PopupLayer).CurrentWindow as SquadBattleInvitation;
                // The second argument is true only when no invitation popup is already on top.
                _viewFacade.OpenPopup<SquadBattleInvitation>(invite, popup == null);
            }
        }

        private void OnChangeTeamStatus(LobbyTeamStatus status)
        {
            if(status == LobbyTeamStatus.NotReady)
            {
                _timeSpent = 0;
                _isGetTorderia = false;
            }
        }
    }
}
