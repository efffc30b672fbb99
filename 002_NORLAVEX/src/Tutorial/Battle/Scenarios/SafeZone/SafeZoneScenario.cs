/*
 * Runs the safe-zone lesson as a loop of two reusable steps. SafeZoneStep starts on activation. If
 * it succeeds, the scenario finishes; if it is cancelled, TryAgainStep shows the retry popup, and
 * closing that popup restores the player's health saved at activation and restarts SafeZoneStep.
 * Separately, a minimap hint animation is shown unless the world map is already the top-layer
 * window, and OnOpenView clears it once the world map opens.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Battle.Screens;
using NORLAVEX.Tutorial.Battle.Scenarios.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;

namespace NORLAVEX.Tutorial.Battle.Scenarios.SafeZone
{
    public class SafeZoneScenario : TutorialScenario
    {
        /// <summary>
        /// Both steps are created once in the constructor and reused on every retry; Step.Run
        /// resets each one's base state.
        /// </summary>
        private readonly Dictionary<SafeZoneStepType, NORLAVEX.Tutorial.Battle.Steps.Step> _steps
            = new Dictionary<SafeZoneStepType, NORLAVEX.Tutorial.Battle.Steps.Step>();

        /// <summary>
        /// Health at activation, written back before each retry so damage from a failed attempt
        /// does not carry into the next one.
        /// </summary>
        private float _playerStartHealth;
        /// <summary>
        /// True only when OnActivate subscribed to OpenViewSignal, so OnFinishScenario unsubscribes
        /// only in that case.
        /// </summary>
        private bool _isWaitOpenView;

        public SafeZoneScenario(ScenarioData scenarioData) : base(scenarioData)
        {
            _steps.Add(SafeZoneStepType.StartSafezone, new SafeZoneStep(scenarioData));
            _steps.Add(SafeZoneStepType.TryAgain, new Steps.TryAgainStep(scenarioData));
        }

        public override TutorialScenarioType Type => TutorialScenarioType.SafeZone;

        protected override void OnActivate()
        {
            _playerStartHealth = TutorialClient.LocalPlayer.Model.Health.Value;
            _isWaitOpenView = false;
            if (TutorialClient.ViewManager.GetLayerById(ViewLayers.TopLayer).CurrentWindow is WorldMapPresenter)
            {
                TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            }
            else
            {
                TutorialViewManager.ShowAnimation(TutorialAnimationType.Minimap);
                TutorialViewManager.SignalBus.Subscribe<OpenViewSignal>(OnOpenView);
                _isWaitOpenView = true;
            }

            CurrentStep = _steps[SafeZoneStepType.StartSafezone];
            RunStep();
        }

        protected override void OnFinishStep(bool succeed)
        {
            switch (CurrentStep)
            {
                case SafeZoneStep _:
                    if (succeed)
                    {
                        FinishScenario();
                    }
                    else
                    {
                        // A cancelled attempt, for example health falling to 11 or less, switches
                        // to the retry popup instead of finishing.
                        CurrentStep = _steps[SafeZoneStepType.TryAgain];
                        RunStep();
                    }

                    break;
                case Steps.TryAgainStep _:
                    // In the shown code TryAgainStep ends only through FinishStep, so succeed is
                    // true here.
                    if (succeed)
                    {
                        TutorialClient.LocalPlayer.Model.Health.Value = _playerStartHealth;
                        CurrentStep = _steps[SafeZoneStepType.StartSafezone];
                        RunStep();
                    }

                    break;
            }
        }

        protected override void OnFinishScenario()
        {
            if (_isWaitOpenView)
            {
                TutorialViewManager.SignalBus.TryUnsubscribe<OpenViewSignal>(OnOpenView);
            }

            TutorialViewManager.HideMessage();
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            base.OnFinishScenario();
        }

        private void OnOpenView(OpenViewSignal openViewSignal)
        {
            if (openViewSignal.Type == typeof(WorldMapPresenter))
            {
                TutorialViewManager.ShowAnimation(TutorialAnimationType.None);
            }
        }
    }
}
