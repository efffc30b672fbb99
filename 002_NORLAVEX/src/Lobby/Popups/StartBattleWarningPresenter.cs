/*
 * Warning popup shown before a battle. Its OK button fires a FindRoomSignal over the signal bus
 * and closes the popup, and the button listener lives only while the popup is enabled.
 */
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Signals.Room;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups
{
    public sealed class StartBattleWarningPresenter : WindowPresenter
    {
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;
        private Button _okButton;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("OkButton", out _okButton);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _okButton.onClick.AddListener(OnOk);
        }

        protected override void OnDisable()
        {
            _okButton.onClick.RemoveListener(OnOk);
            base.OnDisable();
        }

        private void OnOk()
        {
            // The game mode is always Solo (the older Deathmatch) here, whatever mode led to this warning.
            _signalBus.Fire(new FindRoomSignal { GameMode = GameMode.Solo });
            // Closes after the signal is fired, so the room search is still requested even though
            // the popup goes away.
            Close();
        }
    }
}
