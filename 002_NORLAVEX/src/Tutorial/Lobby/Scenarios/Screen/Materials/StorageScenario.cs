/*
 * Runs the storage tutorial while the workshop's materials tab is open. On activation it marks the
 * four material trees as in tutorial, listens for popup-close signals and tab switches, and points
 * at an item in the first material tree. Closing the create-material popup records progress in
 * PlayerPrefs and moves the pointer to the second item. Closing the combine popup clears the tree
 * flags and finishes the scenario. Switching away from the materials tab closes the scenario
 * without finishing it.
 */
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups.CombineMaterial;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.UI;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Materials
{
    public class StorageScenario : TutorialScenario
	{
		private readonly SignalBus _signalBus;
		private WorkshopPresenter _workshopPresenter;
		/// <summary>
		/// Guards the subscriptions, so repeated activation doesn't subscribe twice and Close only
		/// removes what was added.
		/// </summary>
		private bool _isActivate;

		public StorageScenario(ScenarioData scenarioData, SignalBus signalBus) : base(scenarioData)
		{
			_signalBus = signalBus;
		}

		public override TutorialScenarioType Type => TutorialScenarioType.Storage;

		public override void Close()
		{
			// Because the flag is cleared before unsubscribing, the later Close calls from
			// OnCloseView or OnSwitchTab don't remove the handlers a second time.
			if (_isActivate)
			{
				_isActivate = false;
				_signalBus.TryUnsubscribe<CloseViewCompleteSignal>(OnCloseView);
				if (_workshopPresenter != null)
				{
					_workshopPresenter.WorkshopScreenSwitcher.OnSwitchAction -= OnSwitchTab;
				}
			}

			base.Close();
		}

		protected override void OnActivate()
		{
			_workshopPresenter = ViewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow as WorkshopPresenter;
			if (_workshopPresenter != null && _workshopPresenter.MaterialsPresenter.isActiveAndEnabled && !_isActivate)
			{
				_isActivate = true;
				_signalBus.Subscribe<CloseViewCompleteSignal>(OnCloseView);
				_workshopPresenter.WorkshopScreenSwitcher.OnSwitchAction += OnSwitchTab;
				SetActiveTutorial(true);

				// GetInt returns -1 only when the key was never stored. A first run points at item
				// 0; once the create popup has closed and set the key to 1, it points at item 1.
				// The else branch needs at least two items in the first tree.
				if (PlayerPrefs.GetInt("StorageTutor", -1) == -1)
				{
					TutorialViewManager.ShowAnimation(TutorialAnimationType.OutfitSlots, _workshopPresenter.MaterialsPresenter.FirstMaterialTree.MaterialsItems[0].transform);
				}
				else
				{
					TutorialViewManager.ShowAnimation(TutorialAnimationType.OutfitSlots, _workshopPresenter.MaterialsPresenter.FirstMaterialTree.MaterialsItems[1].transform);
				}
			}
		}

		protected override void OnFinishStep(bool succeed)
		{
		}

		private void OnCloseView(CloseViewCompleteSignal closeViewSignal)
		{
			if (closeViewSignal.Type == typeof(CreateMaterialPopup))
			{
				PlayerPrefs.SetInt("StorageTutor", 1);
				PlayerPrefs.Save();
				TutorialViewManager.ShowAnimation(TutorialAnimationType.OutfitSlots, _workshopPresenter.MaterialsPresenter.FirstMaterialTree.MaterialsItems[1].transform);
			}
			if (closeViewSignal.Type == typeof(CombineMaterialPopup))
			{
				SetActiveTutorial(false);
				TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
				Close();
				FinishScenario();
			}
		}

		private void OnSwitchTab()
		{
			if (!_workshopPresenter.MaterialsPresenter.isActiveAndEnabled)
			{
				TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
				Close();
			}
		}

		private void SetActiveTutorial(bool status)
		{
			_workshopPresenter.MaterialsPresenter.FirstMaterialTree.IsTutorialNow = status;
			_workshopPresenter.MaterialsPresenter.SecondMaterialTree.IsTutorialNow = status;
			_workshopPresenter.MaterialsPresenter.ThirdMaterialTree.IsTutorialNow = status;
			_workshopPresenter.MaterialsPresenter.FourthMaterialTree.IsTutorialNow = status;
		}
	}
}
