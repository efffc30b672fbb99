/*
 * Initialize may be called more than once. Each call first drops the earlier subscriptions and
 * button listeners, then wires both buttons to write the lobby model's SelectedGameMode. It also
 * subscribes to that mode to disable the button of the mode already chosen.
 */
using Design.Model.Enums;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Screens.Domain;
using NORLAVEX.Lobby.Services;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Screens.Character.Squad
{
    /// <summary>
    /// Solo and squad buttons over the lobby model's selected mode. The squad button stays locked
    /// until the team service opens squad mode; the button of the selected mode is not clickable.
    /// </summary>
    public sealed class GameModeSwitcher : ViewPresenter
    {
        private Button _soloButton;
        private Button _squadButton;
        private Transform _squadLock;

        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public override void BindComponents()
        {
            BindComponent("SoloButton", out _soloButton);
            BindComponent("SquadButton", out _squadButton);
            BindComponent("SquadButton/Lock", out _squadLock);
        }

        public void Initialize(ILobbyModel lobbyModel, ITeamService teamService)
        {
            // Clear disposes the earlier subscription but leaves the composite usable; Dispose in
            // OnDestroy ends it for good.
            _disposables.Clear();
            _soloButton.onClick.RemoveAllListeners();
            _squadButton.onClick.RemoveAllListeners();

            // The lock's visibility is read once here and is not refreshed if the service's flag
            // changes later.
            _squadLock.gameObject.SetActive(!teamService.IsCanPlayMode);
            _soloButton.onClick.AddListener(() => lobbyModel.SelectedGameMode.Value = GameMode.Solo);
            _squadButton.onClick.AddListener(() =>
            {
                // The flag is checked again at click time, so squad is chosen only when the
                // service allows it at that moment.
                if (teamService.IsCanPlayMode)
                {
                    lobbyModel.SelectedGameMode.Value = GameMode.Squad;
                }
            });
            lobbyModel.SelectedGameMode.Subscribe(mode =>
            {
                // Only the button of the mode not currently selected stays clickable, so clicking
                // to reselect the current mode is not possible.
                _soloButton.interactable = mode != GameMode.Solo;
                _squadButton.interactable = mode != GameMode.Squad;
            }).AddTo(_disposables);
        }

        protected override void OnDestroy()
        {
            _disposables.Dispose();
            base.OnDestroy();
        }
    }
}
