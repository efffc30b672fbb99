/*
 * Shows the name of whoever the spectator manager is watching, updated from SpectatePlayerSync
 * messages, and turns its two buttons into a switch to the next player and a battle end signal.
 * Button listeners and the message subscription exist only while the popup is enabled, so name
 * changes that arrive while it is disabled are missed.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Spectator;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Signals;
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Battle.Popups
{
    /// <summary>
    /// Spectator view of a solo match, set in the popup layer when a dead player continues
    /// watching: the watched player's name, the bet widget, a button that watches the next living
    /// player and one that leaves the battle for the lobby.
    /// </summary>
    public class SoloBattleSpectatorPopup : WindowPresenter
    {
        [Inject, UsedImplicitly] private readonly IBattleSpectatorManager _battleSpectatorManager;
        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private readonly UnitIdMapper _unitIdMapper;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private TextMeshProUGUI _targetName;
        private Button _nextButton;
        private Button _lobbyButton;

        public override void BindComponents()
        {
            BindComponent("TargetName", out _targetName);
            BindComponent("NextButton", out _nextButton);
            BindComponent("LobbyButton", out _lobbyButton);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            _nextButton.onClick.AddListener(OnNextButtonClick);
            _lobbyButton.onClick.AddListener(OnLobbyButtonClick);
            _messageSubscriber.Subscribe<SpectatePlayerSync>(OnSpectatePlayerSync);
        }

        protected override void OnDisable()
        {
            _nextButton.onClick.RemoveListener(OnNextButtonClick);
            _lobbyButton.onClick.RemoveListener(OnLobbyButtonClick);
            _messageSubscriber.Unsubscribe<SpectatePlayerSync>(OnSpectatePlayerSync);

            // Base OnDisable runs last, mirroring OnEnable, which calls the base first.
            base.OnDisable();
        }

        private void OnSpectatePlayerSync(SpectatePlayerSync message)
        {
            // For an id the mapper does not know, ?. yields null and that null becomes the text.
            _targetName.text = _unitIdMapper.GetItem(message.TargetId)?.Model.Name;
        }

        private void OnNextButtonClick()
        {
            // The shown name is not changed here; it changes only on the next SpectatePlayerSync.
            _battleSpectatorManager.SpectateNext();
        }

        private void OnLobbyButtonClick()
        {
            // The popup closes before the end signal fires; the signal carries the local user's
            // own result, not the watched player's.
            Close();
            _signalBus.Fire(new BattleEndSignal
            {
                Disconnect = _battleSpectatorManager.UserBattleResult.Disconnect,
                TotalDamage = _battleSpectatorManager.UserBattleResult.DealDamage
            });
        }
    }
}
