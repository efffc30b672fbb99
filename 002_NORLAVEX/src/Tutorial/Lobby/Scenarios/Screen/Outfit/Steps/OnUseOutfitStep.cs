/*
 * Is the last outfit tutorial step. If the workshop is the current screen, it points the tutorial
 * animation at the third outfit stat item and finishes on that item's first click, after removing
 * its click handler. On any other screen it shows nothing and waits.
 */
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using UnityEngine;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Outfit.Steps
{
	public class OnUseOutfitStep : Step
	{
		private WorkshopPresenter _workshopPresenter;

		public OnUseOutfitStep(ScenarioData scenarioData) : base(scenarioData)
		{
		}

		protected override void OnFinishStep()
		{
		}

		protected override void OnActive()
		{
			ViewLayer screenLayer = ViewManager.GetLayerById(ViewLayers.ScreenLayer);

			_workshopPresenter = screenLayer.CurrentWindow as WorkshopPresenter;
			if (_workshopPresenter != null)
			{
				// Index 2 requires at least three stat items; the handler ignores both click
				// arguments.
				WorkshopStatItem statItem = _workshopPresenter.CharacteristicsPresenter.OutfitCharacterStatsItems[2];
				statItem.OnClickAction += OnClickAction;
				TutorialViewManager.ShowAnimation(TutorialAnimationType.OutfitStats, _workshopPresenter.CharacteristicsPresenter.OutfitCharacterStatsItems[2].transform);
			}
		}

		private void OnClickAction(int i, Design.Model.Entity.Upgrade upgrade)
		{
			WorkshopStatItem statItem = _workshopPresenter.CharacteristicsPresenter.OutfitCharacterStatsItems[2];
			statItem.OnClickAction -= OnClickAction;
			FinishStep();
		}
	}
}
