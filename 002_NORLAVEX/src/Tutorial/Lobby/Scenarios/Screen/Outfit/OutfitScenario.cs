/*
 * Drives the outfit tutorial as a chain of three steps: open the outfits tab, select and use an
 * outfit, then tap the highlighted stat. On success, OnFinishStep moves from each step to the
 * next. The dressed-outfit signal can jump straight to the last step from any point. Finishing the
 * last step finishes the scenario, which first closes it to hide the pointer and drop the signal
 * subscription.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Outfit.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using Zenject;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Outfit
{
	public class OutfitScenario : TutorialScenario
	{
		private readonly SignalBus _signalBus;

		private readonly Dictionary<OutfitScenarioStepEnum, Step> _steps = new Dictionary<OutfitScenarioStepEnum, Step>();

		public OutfitScenario(ScenarioData scenarioData, SignalBus signalBus) : base(scenarioData)
		{
			_signalBus = signalBus;

			_steps.Add(OutfitScenarioStepEnum.OpenOutfits, new OpenOutfitsStep(scenarioData));
			_steps.Add(OutfitScenarioStepEnum.SelectAndUseOutfits, new SelectAndUseOutfitStep(scenarioData));
			_steps.Add(OutfitScenarioStepEnum.OnUseOutfit, new OnUseOutfitStep(scenarioData));
			// The subscription starts at construction, not at activation, so a dressed outfit is
			// handled even before OnActivate runs; it is removed only in Close.
			_signalBus.Subscribe<OutfitDressedSignal>(OnOutfitDressed);
		}

		public override TutorialScenarioType Type => TutorialScenarioType.Outfit;

		public override void Close()
		{
			TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
			_signalBus.TryUnsubscribe<OutfitDressedSignal>(OnOutfitDressed);
			base.Close();
		}

		protected override void OnFinishScenario()
		{
			Close();
			base.OnFinishScenario();
		}

		protected override void OnActivate()
		{
			WindowPresenter windowPresenter = ViewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow;
			// On any other screen no step starts, and the scenario waits for a later activation.
			bool runStep = windowPresenter is WorkshopPresenter || windowPresenter is LobbyPresenter;
			if (runStep)
			{
				CurrentStep = _steps[OutfitScenarioStepEnum.OpenOutfits];
				RunStep();
			}
		}

		protected override void OnFinishStep(bool succeed)
		{
			if (CurrentStep is OpenOutfitsStep)
			{
				if (succeed)
				{
					TutorialEventHandler.CompleteStep(TutorialStepStatics.OpenOutfits);
					CurrentStep = _steps[OutfitScenarioStepEnum.SelectAndUseOutfits];
					RunStep();
				}
			}
			else if (CurrentStep is SelectAndUseOutfitStep)
			{
				if (succeed)
				{
					CurrentStep = _steps[OutfitScenarioStepEnum.OnUseOutfit];
					RunStep();
				}
				else
				{
					// A failed select step, for example after leaving the outfits tab, restarts
					// from opening the tab. A failed open step is not restarted here.
					CurrentStep = _steps[OutfitScenarioStepEnum.OpenOutfits];
					RunStep();
				}
			}
			else if (CurrentStep is OnUseOutfitStep)
			{
				if (succeed)
				{
					FinishScenario();
				}
			}
		}

		private void OnOutfitDressed()
		{
			// The running step is closed before it is replaced. This also covers a signal that
			// arrives while the use step itself is current.
			CurrentStep?.Close();
			CurrentStep = _steps[OutfitScenarioStepEnum.OnUseOutfit];
			RunStep();
		}
	}
}
