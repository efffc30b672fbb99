/*
 * Lobby tutorial scenario for the first battle. On activation it finds the lobby screen, points
 * the enter-battle animation at its start-battle button and listens for clicks on that button. A
 * click clears the tutorial animation. Finishing the scenario closes it, and closing removes the
 * click listener.
 */
using DG.Tweening;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.UI;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Battle
{
    public class StartBattleScenario : TutorialScenario
    {
        public StartBattleScenario(ScenarioData scenarioData) :
           base(scenarioData)
        {

        }

        public override TutorialScenarioType Type => TutorialScenarioType.FirstBattle;

        private LobbyPresenter _lobbyPresenter;
        public override void Close()
        {
            base.Close();
            // The presenter is only set if the lobby was the current screen at activation, so
            // otherwise there is no listener to remove.
            if (_lobbyPresenter != null)
            {
                _lobbyPresenter.StartBattleButton.onClick.RemoveListener(OnStartBattleClick);
            }
        }
        protected override void OnFinishScenario()
        {
            Close();
            base.OnFinishScenario();
        }
        protected override void OnActivate()
        {
            // The cast yields null when the current screen is not the lobby, and then activation
            // does nothing.
            _lobbyPresenter = ViewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow as LobbyPresenter;

            if (_lobbyPresenter != null)
            {
                TutorialViewManager.ShowAnimation(TutorialAnimationType.EnterToBattle, _lobbyPresenter.StartBattleButton.transform);
                _lobbyPresenter.StartBattleButton.onClick.AddListener(OnStartBattleClick);
            }
        }

        protected override void OnFinishStep(bool succeed)
        {

        }

        private void OnStartBattleClick()
        {
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
        }
    }
}
