/*
 * Tutorial step that waits for the player to open the workshop from the lobby. On activation it
 * highlights the lobby's craft button and listens for views added to the screen layer. The next
 * added view finishes the step if it is the workshop and cancels the step otherwise. Finishing
 * removes the listener.
 */
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using UnityEngine;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft.Steps
{
    public class OpenCraftStep : Step
    {
        private ViewLayer _screenLayer;
        public OpenCraftStep(ScenarioData scenarioData) :
            base(scenarioData)
        {

        }

        protected override void OnActive()
        {
            _screenLayer = ViewManager.GetLayerById(ViewLayers.ScreenLayer);

            var lobby = _screenLayer.CurrentWindow as LobbyPresenter;
            // If the lobby is not the current screen, no highlight or listener is set up.
            if (lobby != null)
            {
                _screenLayer.OnAddViewAction += OnAddScreen;
                TutorialViewManager.ShowAnimation(TutorialAnimationType.OpenCraftButton, lobby.CraftButton.transform);
            }
        }
        protected override void OnFinishStep()
        {
            // The field is still null if OnActive never ran.
            if (_screenLayer)
            {
                _screenLayer.OnAddViewAction -= OnAddScreen;
            }
        }

        private void OnAddScreen()
        {
            if (_screenLayer.CurrentWindow is WorkshopPresenter)
            {
                FinishStep();
                return;
            }

            // Any screen other than the workshop counts as leaving the tutorial path.
            CancelStep();
        }
    }
}
