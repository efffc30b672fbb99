/*
 * Is the second outfit tutorial step. On the workshop screen it points at the first listed outfit
 * that isn't dressed; when that outfit's use menu opens, the pointer moves to the menu's second
 * button. Popups, list drags and another item's menu hide the pointer. A popup starting to close,
 * the menu hiding, or a tab switch re-runs HighlightItem, and leaving the outfits tab cancels the
 * step. The step never calls FinishStep; the outfit scenario replaces it when its dressed signal
 * arrives.
 */
using System.Linq;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using UnityEngine;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Outfit.Steps
{
	public class SelectAndUseOutfitStep : Step
	{
		private WorkshopPresenter _workshopPresenter;
		private ViewLayer _popupLayer;
		/// <summary>
		/// Set only while the pointer is on the highlighted outfit's use button, so hiding another
		/// item's menu doesn't re-highlight.
		/// </summary>
		private bool _isCheckHide;
		/// <summary>
		/// Holds the blueprint id of the outfit last highlighted; UseItemOpenListener compares each
		/// opened menu against it.
		/// </summary>
		private int _blueprintId;

		public SelectAndUseOutfitStep(ScenarioData scenarioData) : base(scenarioData)
		{
		}

		protected override void OnActive()
		{
			WorkshopPresenter screen = ViewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow as WorkshopPresenter;
			_workshopPresenter = screen;
			if (_workshopPresenter != null)
			{
				_popupLayer = ViewManager.GetLayerById(ViewLayers.PopupLayer);
				_popupLayer.OnAddViewAction += OnAddScreen;
				_popupLayer.OnStartRemoveViewAction += OnRemoveView;

				_workshopPresenter.WorkshopScreenSwitcher.OnSwitchAction += OnSwitchTab;
				TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
				// An empty list means it isn't filled yet, so highlighting waits for
				// OnWorkshopListInited.
				if (_workshopPresenter.OutfitsPresenter.WorkshopList.Items.Count == 0)
				{
					_workshopPresenter.OutfitsPresenter.OnWorkshopListInited += HighlightItem;
				}
				else
				{
					HighlightItem();
				}

				_workshopPresenter.OutfitsPresenter.OnUseItemOpen += UseItemOpenListener;
				_workshopPresenter.OutfitsPresenter.OnUseItemHide += OnUseMenuHide;
				_workshopPresenter.OutfitsPresenter.WorkshopList.OnBeginDragAction += OnBeginDragAction;
			}
		}

		protected override void OnFinishStep()
		{
			TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
			if (_popupLayer != null)
			{
				_popupLayer.OnAddViewAction -= OnAddScreen;
				_popupLayer.OnStartRemoveViewAction -= OnRemoveView;
			}

			if (_workshopPresenter != null)
			{
				_workshopPresenter.WorkshopScreenSwitcher.OnSwitchAction -= OnSwitchTab;
				_workshopPresenter.OutfitsPresenter.OnUseItemOpen -= UseItemOpenListener;
				_workshopPresenter.OutfitsPresenter.OnUseItemHide -= OnUseMenuHide;
				_workshopPresenter.OutfitsPresenter.WorkshopList.OnBeginDragAction -= OnBeginDragAction;
			}
		}

		private void HighlightItem()
		{
			if (_workshopPresenter == null || !_workshopPresenter.OutfitsPresenter.isActiveAndEnabled)
			{
				return;
			}

			// Removing the init handler here makes that wait one-shot; removing a handler that was
			// never added does nothing.
			_workshopPresenter.OutfitsPresenter.OnWorkshopListInited -= HighlightItem;
			 
			// If every listed outfit is dressed or has no outfit model, nothing is highlighted and
			// the stored id keeps its previous value.
			WorkshopListItem item = _workshopPresenter.OutfitsPresenter.WorkshopList.Items.FirstOrDefault(m => m.Data.OutfitItemModel != null && m.Data.OutfitItemModel.Dress == false);
			if (item != null)
			{
				_blueprintId = item.Data.Blueprint.Id;
				TutorialViewManager.ShowAnimation(TutorialAnimationType.OutfitSlots, item.transform);
			}
		}

		private void UseItemOpenListener(int id)
		{
			if (_blueprintId == id)
			{
				TutorialEventHandler.CompleteStep(TutorialStepStatics.SelectOutfit);
				// Forces a layout pass, so the just-opened menu's button has its final position
				// before the animation reads its transform.
				Canvas.ForceUpdateCanvases();
				TutorialViewManager.ShowAnimation(TutorialAnimationType.OutfitUseButton, _workshopPresenter.OutfitsPresenter.UseWorkshopItemMenu.WorkshopButtonsContainer.SecondButton.transform);
				_isCheckHide = true;
			}
			else
			{
				TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
			}
		}

		private void OnUseMenuHide()
		{
			if (_isCheckHide)
			{
				TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
				_isCheckHide = false;
				HighlightItem();
			}
		}

		private void OnSwitchTab()
		{
			if (_workshopPresenter == null || !_workshopPresenter.OutfitsPresenter.isActiveAndEnabled)
			{
				CancelStep();
				return;
			}

			HighlightItem();
		}

		private void OnAddScreen()
		{
			TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
		}

		private void OnRemoveView()
		{
			HighlightItem();
		}

		private void OnBeginDragAction()
		{
			TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
		}
	}
}
