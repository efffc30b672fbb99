/*
 * Retry step: clears the hint animation, closes the world map, shows the try-again popup, and
 * finishes successfully when a CloseViewSignal reports that this popup has closed.
 */
using NORLAVEX.Battle.Screens;
using NORLAVEX.Tutorial.Battle.Popups;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Core.ZenjectUi.Signals;

namespace NORLAVEX.Tutorial.Battle.Scenarios.Steps
{
    public class TryAgainStep : NORLAVEX.Tutorial.Battle.Steps.Step
    {
        public TryAgainStep(ScenarioData scenarioData) : base(scenarioData)
        {
            IgnoreMessage = true;
        }

        protected override void OnActive()
        {
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            TutorialViewManager.ViewFacade.CloseView(typeof(WorldMapPresenter));
            TutorialViewManager.ShowTryAgain();
            // Subscribed on each run and removed in OnFinishStep, which Step.Close calls, so
            // closing any other view is ignored and handlers do not pile up across retries.
            TutorialViewManager.SignalBus.Subscribe<CloseViewSignal>(OnCloseView);
        }

        protected override void OnFinishStep()
        {
            TutorialViewManager.SignalBus.TryUnsubscribe<CloseViewSignal>(OnCloseView);
        }

        private void OnCloseView(CloseViewSignal closeViewSignal)
        {
            if (closeViewSignal.Type == typeof(TutorialTryAgainPopup))
            {
                FinishStep();
            }
        }
    }
}
