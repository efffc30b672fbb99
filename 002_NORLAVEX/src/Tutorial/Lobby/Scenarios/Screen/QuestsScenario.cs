/*
 * Guides the player from the lobby to the quests screen. OnActivate acts only when the lobby is
 * the current screen-layer window: it hooks the layer's add-view event and shows the quests-button
 * animation at the button. When the quests screen is added, FinishScenario runs. OnFinishStep
 * unhooks the event, and OnFinishScenario closes before calling the base.
 */
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Quests;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.UI;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen
{
    public class QuestsScenario : TutorialScenario
    {
        private ViewLayer _screenLayer;

        public QuestsScenario(ScenarioData scenarioData) : base(scenarioData)
        {
        }


        public override TutorialScenarioType Type => TutorialScenarioType.Quest;

        protected override void OnActivate()
        {
            _screenLayer = ViewManager.GetLayerById(ViewLayers.ScreenLayer);
            var lobbyPresenter = _screenLayer.CurrentWindow as LobbyPresenter;

            
            if (lobbyPresenter != null)
            {
                _screenLayer.OnAddViewAction += OnAddScreen;
                TutorialViewManager.ShowAnimation(TutorialAnimationType.OpenQuestsButton, lobbyPresenter.QuestsButton.transform);
            }
        }
        

        protected override void OnFinishScenario()
        {
            Close();
            base.OnFinishScenario();
        }

        protected override void OnFinishStep(bool succeed)
        {
            // The layer is unset when OnActivate never ran; removing a handler that was never
            // added is a no-op.
            if (_screenLayer)
            {
                _screenLayer.OnAddViewAction -= OnAddScreen;
            }
        }

        private void OnAddScreen()
        {
            if (_screenLayer.CurrentWindow is QuestsPresenter)
            {
                FinishScenario();
            }
        }
    }
}
