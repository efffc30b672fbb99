using JetBrains.Annotations;
using NORLAVEX.Battle;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Tutorial.Battle.Popups
{
    /// <summary>
    /// The rules shown on the popup layer once the battle tutorial's battle has ended. Closing
    /// them ends the battle, and the battle manager, whose end handling the tutorial held back,
    /// takes the player to the lobby.
    /// </summary>
    public class TutorialRulesPopup : WindowPresenter
    {
        [Inject, UsedImplicitly] private IBattleManager _battleManager;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        protected override void OnCloseClick()
        {
            base.OnCloseClick();
            _battleManager.SetBattleEndSubscribe(true);
            _signalBus.Fire(new BattleEndSignal());
        }
    }
}
