/*
 * Is the first outfit tutorial step and leads the player to the workshop's outfits tab. From the
 * lobby it points at the craft button. Once the workshop is current, or becomes current through
 * the screen layer's add event, the step finishes if the outfits tab is already visible. Otherwise
 * it points at the outfits toggle and listens to it. Turning the toggle on finishes the step;
 * turning it off, or opening any non-workshop screen, cancels it.
 */
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using UnityEngine;
using UnityEngine.Events;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Outfit.Steps
{
	public class OpenOutfitsStep : Step
	{
		private ViewLayer _screenLayer;
		private WorkshopPresenter _workshopPresenter;

		public OpenOutfitsStep(ScenarioData scenarioData) : base(scenarioData)
		{
		}

		protected override void OnActive()
		{
			_screenLayer = ViewManager.GetLayerById(ViewLayers.ScreenLayer);
			// Subscribed before the current window is checked, so opening the workshop later from
			// the lobby is caught by OnAddScreen.
			_screenLayer.OnAddViewAction += OnAddScreen;

			if (_screenLayer.CurrentWindow is LobbyPresenter)
			{
				LobbyPresenter lobbyPresenter = _screenLayer.CurrentWindow as LobbyPresenter;
				TutorialViewManager.ShowAnimation(TutorialAnimationType.OpenCraftButton, lobbyPresenter.CraftButton.transform);
			}
			else if (_screenLayer.CurrentWindow is WorkshopPresenter)
			{
				_workshopPresenter = (WorkshopPresenter)_screenLayer.CurrentWindow;
				if (_workshopPresenter.OutfitsPresenter.isActiveAndEnabled)
				{
					FinishStep();
				}
				else
				{
					ShowTab();
				}
			}
		}

		protected override void OnFinishStep()
		{
			// Either field stays null if OnActive never ran or the workshop never became current,
			// so each removal is guarded.
			if (_screenLayer != null)
			{
				_screenLayer.OnAddViewAction -= OnAddScreen;
			}

			if (_workshopPresenter != null)
			{
				_workshopPresenter.WorkshopScreenSwitcher.OutfitsToggleButton.onValueChanged.RemoveListener(OnToggleClick);
			}
		}

		private void ShowTab()
		{
			TutorialViewManager.ShowAnimation(TutorialAnimationType.OutfitSlots, _workshopPresenter.WorkshopScreenSwitcher.OutfitsToggleButton.transform);
			// Called when the workshop shows another tab; attaches the toggle listener.
			_workshopPresenter.WorkshopScreenSwitcher.OutfitsToggleButton.onValueChanged.AddListener(OnToggleClick);
		}

		private void OnAddScreen()
		{
			if (_screenLayer.CurrentWindow is WorkshopPresenter)
			{
				_workshopPresenter = _screenLayer.CurrentWindow as WorkshopPresenter;
				if (_workshopPresenter.OutfitsPresenter.isActiveAndEnabled)
				{
					FinishStep();
				}
				else
				{
					ShowTab();
				}
			}
			else
			{
				CancelStep();
			}
		}

		private void OnToggleClick(bool status)
		{
			if (status)
			{
				_workshopPresenter.WorkshopScreenSwitcher.OutfitsToggleButton.onValueChanged.RemoveListener(OnToggleClick);
				FinishStep();
			}
			else
			{
				CancelStep();
			}
		}
	}
}
