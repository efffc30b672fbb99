using JetBrains.Annotations;
using NORLAVEX.Battle;
using NORLAVEX.Core.ZenjectUi.Presenters;
using Zenject;

namespace NORLAVEX.Tutorial.Battle.Popups
{
    /// <summary>
    /// The rules shown on the popup layer once the battle tutorial's battle has ended. Closing
    /// them takes the player to the lobby; the battle's end was counted before they opened.
    /// </summary>
    public class TutorialRulesPopup : WindowPresenter
    {
        [Inject, UsedImplicitly] private IBattleManager _battleManager;

        protected override void OnCloseClick()
        {
            base.OnCloseClick();
            _battleManager.LoadLobby();
        }
    }
}
