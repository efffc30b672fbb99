/*
 * Leads the player into the shop and to its last daily deal. Activation on the lobby points at the
 * shop button and listens for new screens. When the shop opens, the HUD buttons and shop tabs are
 * blocked and the daily deals tab is forced on. Once the shop has started and its deals are ready,
 * an info panel is shown. When the panel reports it is shown, the last deal's buy button is glowed
 * and pointed at. The next left mouse-button release finishes the scenario and unblocks the HUD at
 * end of frame.
 */
using System;
using System.Collections;
using System.Linq;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.HUD;
using NORLAVEX.Lobby.Screens.Shop;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.UI;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen
{
	public class ShopScenario : TutorialScenario
	{
		private ViewLayer _screenLayer;
		private ShopPresenter _shopPresenter;
		private ShopTutorialInfo _shopTutorialInfo;
		private bool _showTutorialInfo;
		/// <summary>
		/// True while the screen layer's add event is subscribed; it keeps repeated activation from
		/// adding the handler twice.
		/// </summary>
		private bool _onActive;

		public ShopScenario(ScenarioData scenarioData) : base(scenarioData)
		{
		}

		public override TutorialScenarioType Type => TutorialScenarioType.Shop;

		public override void Close()
		{
			base.Close();
			if (_onActive && _screenLayer != null)
			{
				_screenLayer.OnAddViewAction -= OnAddScreen;
				_onActive = false;
			}
		}

		protected override void OnActivate()
		{
			_screenLayer = ViewManager.GetLayerById(ViewLayers.ScreenLayer);
			var lobbyPresenter = _screenLayer.CurrentWindow as LobbyPresenter;
			if (lobbyPresenter != null)
			{
				if (!_onActive)
				{
					_onActive = true;
					_screenLayer.OnAddViewAction += OnAddScreen;
				}

				TutorialViewManager.ShowAnimation(TutorialAnimationType.OpenShopButton, lobbyPresenter.ShopButton.transform);
			}
		}

		protected override void OnFinishStep(bool succeed)
		{
			_onActive = false;
			_screenLayer.OnAddViewAction -= OnAddScreen;
		}

		protected override void OnUpdate(float deltaTime)
		{
			base.OnUpdate(deltaTime);
			if (!_showTutorialInfo)
			{
				return;
			}

			if (Input.GetMouseButtonUp(0))
			{
				_showTutorialInfo = false;
				OnBuyClick();
			}
		}

		private void OnAddScreen()
		{
			if (_screenLayer.CurrentWindow is ShopPresenter)
			{
				_shopPresenter = _screenLayer.CurrentWindow as ShopPresenter;
				if (_shopPresenter != null)
				{
					TutorialEventHandler.CompleteStep(TutorialStepStatics.OpenShop);
					ActivateButtons(false);
					_shopPresenter.ShopStarted += CheckDeals;
				}
			}
		}

		private void CheckDeals()
		{
			_shopPresenter.ShopStarted -= CheckDeals;
			SetActiveShopContent();

			if (_shopPresenter.DailyDealsSection.IsDealsReady)
			{
				ShowDeal();
			}
			else
			{
				_shopPresenter.DailyDealsSection.DealsReady += ShowDeal;
			}
		}

		private void ShowDeal()
		{
			_shopPresenter.DailyDealsSection.DealsReady -= ShowDeal;
			if (_shopTutorialInfo == null)
			{
				// The panel is created once and reused. OnShow is subscribed only on creation and
				// is removed in OnShowTutorialInfo, so a later Show doesn't place the glow again.
				_shopTutorialInfo = TutorialViewManager.ShowShopTutorialInfo();
				_shopTutorialInfo.OnShow += OnShowTutorialInfo;
			}

			_shopTutorialInfo.Show();
		}

		private void OnShowTutorialInfo()
		{
			_shopTutorialInfo.OnShow -= OnShowTutorialInfo;
			// Last() throws if the daily deals section has no items.
			var dealItem = _shopPresenter.DailyDealsSection.Items.Last();

			//set glow on free slot
			var highlight = TutorialViewManager.AddGlowOnButton(dealItem.BuyButton.transform, Color.yellow);
			// Passing false drops the world position while reparenting under the deal item, and
			// the last sibling draws over the item's other children.
			highlight.SetParent(dealItem.transform, false);
			highlight.SetAsLastSibling();
			TutorialViewManager.ShowAnimation(TutorialAnimationType.ShopFreeSlot, dealItem.transform);
			TutorialEventHandler.CompleteStep(TutorialStepStatics.ShowDealInfo);
			_showTutorialInfo = true;
			ActivateButtons(false);
		}

		private void OnBuyClick()
		{
			TutorialEventHandler.CompleteStep(TutorialStepStatics.TapBuyInShop);
			_shopTutorialInfo.Hide(true);
			// The coroutine runs on the shop presenter and waits for the end of the frame before
			// unblocking the HUD and tabs.
			_shopPresenter.StartCoroutine(ActiveButtonsDelay(true));
			FinishScenario();
			TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
		}

		private IEnumerator ActiveButtonsDelay(bool status)
		{
			yield return new WaitForEndOfFrame();
			ActivateButtons(status);
		}

		private void ActivateButtons(bool status)
		{
			// FindObjectOfType searches the loaded scene. Without a HUD, only the shop's tab
			// blocker is toggled; the blocker is active exactly when the buttons are disabled.
			LobbyHudPresenter lobbyHudPresenter = UnityEngine.Object.FindObjectOfType<LobbyHudPresenter>();
			if (lobbyHudPresenter != null)
			{
				lobbyHudPresenter.LevelButton.enabled = status;
				lobbyHudPresenter.SoftCurrencyButton.enabled = status;
				lobbyHudPresenter.HardCurrencyButton.enabled = status;
				lobbyHudPresenter.TokenCurrencyButton.enabled = status;
				lobbyHudPresenter.BackButton.interactable = status;
			}
            _shopPresenter.TutorialTabsBlocker.gameObject.SetActive(!status);
		}

		private void SetActiveShopContent()
		{
			_shopPresenter.SpecialOffersSection?.gameObject.SetActive(false);
			_shopPresenter.SpecialOffersToggle.isOn = false;
			_shopPresenter.SpecialOffersToggle.interactable = false;

			_shopPresenter.DailyDealsSection?.gameObject.SetActive(true);
			_shopPresenter.DailyDealsToggle.isOn = true;
			_shopPresenter.DailyDealsToggle.interactable = true;
		}
	}
}
