/*
 * Lobby tutorial scenario that takes the player from the lobby into the workshop and through
 * crafting an outfit. It keeps two steps in a dictionary keyed by step enum. Activation starts the
 * open-craft step when the lobby is showing, or skips to the select-and-craft step when the
 * workshop's outfits view is already active. Step results arrive in OnFinishStep, which moves from
 * opening to selecting when opening succeeds. The scenario finishes when the craft step succeeds
 * or whenever an OutfitCraftBeginSignal fires, because that signal is subscribed from
 * construction.
 */
using Design.Model.Enums;
using System.Collections.Generic;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Lobby.Screens.Workshop.WorkshopInformation;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft.Steps;
using Zenject;
using CraftStep = NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft.Steps.CraftStep;
using OpenBlueprintsTabStep = NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft.Steps.OpenBlueprintsTabStep;
using OpenCraftStep = NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft.Steps.OpenCraftStep;
using SelectBlueprintStep = NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft.Steps.SelectBlueprintStep;
using TutorialScenario = NORLAVEX.Tutorial.Battle.Scenarios.TutorialScenario;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft
{
    public class CraftScenario : TutorialScenario
    {
        private readonly SignalBus _signalBus;
        /// <summary>
        /// Only OpenCraft and SelectAndCraft are registered, so looking up any other key throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<CraftStepEnum, Step> _steps = new Dictionary<CraftStepEnum, Step>();

        public override TutorialScenarioType Type => TutorialScenarioType.Craft;

        private WorkshopPresenter _workshopPresenter;
        /// <summary>
        /// Set before Close runs, so OnFinishStep ignores any step result that arrives while the
        /// scenario is finishing.
        /// </summary>
        private bool _isFinishScenario;

        public CraftScenario(
           ScenarioData scenarioData,
           SignalBus signalBus) : base(scenarioData)
        {
            _signalBus = signalBus;

            _steps.Add(CraftStepEnum.OpenCraft, new OpenCraftStep(scenarioData));
            _steps.Add(CraftStepEnum.SelectAndCraft, new SelectAndCraftOutfitStep(scenarioData));

            // The subscription is live from construction, whether or not the scenario has been
            // activated, until OnFinishScenario removes it.
            _signalBus.Subscribe<OutfitCraftBeginSignal>(OnBeginCraft);
        }

        protected override void OnFinishScenario()
        {
            _isFinishScenario = true;
            // TryUnsubscribe does not throw if the handler is no longer subscribed.
            _signalBus.TryUnsubscribe<OutfitCraftBeginSignal>(OnBeginCraft);
            Close();
            base.OnFinishScenario();
        }

        protected override void OnActivate()
        {
            if ((ViewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow as LobbyPresenter) != null)
            {
                CurrentStep = _steps[CraftStepEnum.OpenCraft];
                RunStep();
                return;
            }

            _workshopPresenter = ViewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow as WorkshopPresenter;

            // If neither the lobby nor an active outfits view is showing, no step is run.
            if (_workshopPresenter != null && _workshopPresenter.OutfitsPresenter.isActiveAndEnabled)
            {
                // The player is already in the workshop, so the open-craft step is reported as
                // completed before the select step starts.
                TutorialEventHandler.CompleteStep(TutorialStepStatics.OpenCraft);
                CurrentStep = _steps[CraftStepEnum.SelectAndCraft];
                RunStep();
                return;
            }
        }

        protected override void OnFinishStep(bool succeed)
        {
            if (_isFinishScenario == true)
            {
                return;
            }

            // A failed open-craft step is not retried; the scenario simply returns with no new
            // step running.
            if (CurrentStep is OpenCraftStep)
            {
                if (succeed == true)
                {
                    TutorialEventHandler.CompleteStep(TutorialStepStatics.OpenCraft);
                    CurrentStep = _steps[CraftStepEnum.SelectAndCraft];
                    RunStep();
                }

                return;
            }
            // A failed select-and-craft step is ignored, and the scenario stays unfinished.
            if (CurrentStep is SelectAndCraftOutfitStep)
            {
                if (succeed == true)
                {
                    FinishScenario();
                    return;
                }
            }
        }

        private void OnBeginCraft()
        {
            FinishScenario();
        }
    }
}
