/*
 * Popup presenter. OnStart fills the input with the profile name and wires the OK, promo code and
 * pin code buttons, and OnDestroy unwires them. OK trims the input and sends a new non-empty name
 * through the character proxy. On success it writes the returned name, signals and closes. On
 * failure it logs the HTTP status and lets the player retry.
 */
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Popups.PromoCode;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using TMPro;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.ChangeName
{
    /// <summary>
    /// Renames the player: the name typed is sent to the server, and the name it accepts goes into
    /// the profile (ChangeNameSignal). An empty or unchanged name just closes the popup. It also opens
    /// the promo code and pin code popups of the player's account.
    /// </summary>
    public sealed class ChangeNamePresenter : WindowPresenter
    {
        [Inject, UsedImplicitly] private readonly ICharacterProxy _characterProxy;
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private TMP_InputField _nameInput;
        private Button _okButton;
        private Button _promoCodeButton;
        private Button _pinCodeButton;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("NameInput", out _nameInput);
            BindComponent("OkButton", out _okButton);
            BindComponent("PromoCodeButton", out _promoCodeButton);
            BindComponent("PinCodeButton", out _pinCodeButton);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _nameInput.text = _lobbyProfile.Name.Value;
            _okButton.onClick.AddListener(OnOk);
            _promoCodeButton.onClick.AddListener(() => ViewFacade.OpenPopup<PromoCodePresenter>());
            _pinCodeButton.onClick.AddListener(() => ViewFacade.OpenPopup<PinCodePresenter>());
        }

        protected override void OnDestroy()
        {
            _okButton.onClick.RemoveListener(OnOk);
            // The promo and pin handlers are lambdas with no stored reference, so every listener
            // on those buttons is removed instead.
            _promoCodeButton.onClick.RemoveAllListeners();
            _pinCodeButton.onClick.RemoveAllListeners();
            base.OnDestroy();
        }

        private void OnOk()
        {
            // Null input counts as empty and outer whitespace is trimmed, so "  abc " is sent as
            // "abc" and "   " just closes.
            var name = (_nameInput.text ?? string.Empty).Trim();
            if (name.Length == 0 || name == _lobbyProfile.Name.Value)
            {
                Close();
                return;
            }

            // The button stays disabled until the server answers, so a second click can't send
            // another request meanwhile.
            _okButton.interactable = false;
            _characterProxy.ChangeName(name, newName =>
            {
                // Stores the name the server returns, not the typed text, and the signal carries
                // that same name.
                _lobbyProfile.Name.Value = newName;
                _signalBus.Fire(new ChangeNameSignal {PlayerName = newName});
                Close();
            }, error =>
            {
                // Only the status code is logged. The popup stays open with the typed name.
                LogService.Warning(this, LogType.Network, "Can't change name (Error:{0})", error.HttpStatusCode);
                _okButton.interactable = true;
            });
        }
    }
}
