/*
 * Leaderboard window with two tabs: the top list, loaded from LeaderboardService, and the local
 * player's own profile, embedded as a LeaderboardProfilePresenter. Tab state is kept in the
 * toggles' interactable flags, where a non-interactable toggle marks the selected tab. Selecting
 * the top tab starts a new request each time. The reply either fills the list or, if the profile
 * tab was picked in the meantime, shows the profile. Clicking a row opens a profile popup, which
 * the window tracks through view signals so it can hide, reshow or close it along with the tabs.
 */
namespace NORLAVEX.Lobby.Screens.Leaderboard {
	using System;   
	using System.Collections.Generic;
	using Core.Ui;
	using Core.ZenjectUi;
	using Core.ZenjectUi.Factory;
	using Core.ZenjectUi.Layers;
	using Core.ZenjectUi.Presenters;
	using Core.ZenjectUi.Signals;
	using DG.Tweening;
	using Facebook.Unity;
	using JetBrains.Annotations;
	using Lobby.Popups.Profile;
	using Lobby.Profile;
	using Lobby.Rest.Api.Model;
	using Lobby.Services;
	using SolmeVex.Audio;
	using TMPro;
	using UnityEngine;
	using Zenject;

	public class LeaderboardPresenter : WindowPresenter {
		[Inject, UsedImplicitly] private readonly LeaderboardService      _leaderboardService;
		[Inject, UsedImplicitly] private readonly ViewFactory             _viewFactory;
		[Inject, UsedImplicitly] private readonly ViewManager             _viewManager;
		[Inject, UsedImplicitly] private readonly SignalBus               _signalBus;
		[Inject, UsedImplicitly] private readonly ILobbyProfileModel      _lobbyProfileModel;

		private TabToggleButton                      _topLeaderboardToggle;
		private TabToggleButton                      _profileToggle;
		private LeaderboardList                      _leaderboardList;
		private Transform                            _loaderGameObject;
		private TextMeshProUGUI                      _totalCountText;
		private LeaderboardItem                      _currentUserItem;
		private Transform                            _leaderboardTransform;
		private LeaderboardProfilePresenter          _leaderboardProfilePresenter;
		/// <summary>
		/// Holds the profile popup currently open on the popup layer. OnOpenView sets it and
		/// OnCloseView clears it.
		/// </summary>
		private WindowPresenter                      _leaderboardProfilePresenterPopup;
		/// <summary>
		/// Makes the scale-in of the player's own row run only for the first loaded list.
		/// </summary>
		private bool                                 _isFirstOpened;
		/// <summary>
		/// Stays false until the first reply arrives, so the profile tab cannot build its view
		/// before then.
		/// </summary>
		private bool                                 _isLoadedLeaderboard;

		public override void BindComponents() {
			BindComponent("ToggleGroup/TopButton", out _topLeaderboardToggle);
			BindComponent("ToggleGroup/ProfileButton", out _profileToggle);
			BindComponent("Leaderboard", out _leaderboardTransform);
			BindComponent("Leaderboard/CountContainer/Count", out _totalCountText);
			BindComponent("Leaderboard/LeaderboardList", out _leaderboardList);
			BindComponent("Loader", out _loaderGameObject);
			BindComponent("Leaderboard/LeaderboardItem", out _currentUserItem);
		}
        
		public override void Close() {
			// The popup sits on the popup layer, so it is closed here rather than left open after
			// this window closes.
			if (_leaderboardProfilePresenterPopup != null) {
				_leaderboardProfilePresenterPopup.Close();
				_leaderboardProfilePresenterPopup = null;
			}
			base.Close();
		}

		protected override void OnStart() {
			_topLeaderboardToggle.onValueChanged.AddListener(OnSelectTopLeaderboardTab);
			_profileToggle.onValueChanged.AddListener(OnSelectProfileTab);
			_leaderboardList.OnItemClick += OnLeaderboardItemClick;

			_signalBus.Subscribe<OpenViewSignal>(OnOpenView);
			_signalBus.Subscribe<CloseViewCompleteSignal>(OnCloseView);

			// The list stays hidden until data arrives. Selecting the top tab here shows the
			// loader and sends the first request.
			_leaderboardTransform.gameObject.SetActive(false);
			OnSelectTopLeaderboardTab(true);
		}

		protected override void OnDestroy() {
			_topLeaderboardToggle.onValueChanged.RemoveListener(OnSelectTopLeaderboardTab);
			_profileToggle.onValueChanged.RemoveListener(OnSelectProfileTab);
			_leaderboardList.OnItemClick -= OnLeaderboardItemClick;

			_signalBus.TryUnsubscribe<OpenViewSignal>(OnOpenView);
			_signalBus.TryUnsubscribe<CloseViewCompleteSignal>(OnCloseView);
            
			base.OnDestroy();
		}

		private void OnGetLeaderboard(List<LeaderboardItemModel> leaderboardItemModels) {
			// A reply that arrives after the window is destroyed is ignored.
			if (IsDestroy) {
				return;
			}
			_isLoadedLeaderboard = true;
			_loaderGameObject.gameObject.SetActive(false);

			// An interactable top toggle means the profile tab was chosen during loading, so the
			// profile is shown instead of the list.
			if (_topLeaderboardToggle.interactable) {
				OnSelectProfileTab(true);
				return;
			}
			_leaderboardTransform.gameObject.SetActive(true);
			// When the player's rank is 0, the pinned own row is hidden.
			if (_lobbyProfileModel.LeaderboardItemModel.Rank == 0) {
				_currentUserItem.gameObject.SetActive(false);
			}
			else {
				_currentUserItem.gameObject.SetActive(true);
				_currentUserItem.Initialize(_lobbyProfileModel.LeaderboardItemModel);
			}

			if (!_isFirstOpened) {
				_isFirstOpened                    = true;
				_currentUserItem.transform.localScale = Vector3.zero;
				_currentUserItem.transform.DOScale(Vector3.one, 0.2f);
			}

			_totalCountText.text = leaderboardItemModels.Count.ToString();
			_leaderboardList.Init(leaderboardItemModels);
		}

		private void OnSelectProfileTab(bool status) {
			_topLeaderboardToggle.interactable = status;
			_profileToggle.interactable        = !status;
			// Before the first reply, only the toggles change. OnGetLeaderboard later calls back
			// here to show the profile.
			if (!_isLoadedLeaderboard) {
				return;
			}
			if (status) {
				_leaderboardTransform.gameObject.SetActive(false);
				_leaderboardProfilePresenterPopup?.gameObject.SetActive(false);
				// The embedded profile view is created once, parented to this window, and reused
				// on every later visit.
				if (_leaderboardProfilePresenter == null) {
					_leaderboardProfilePresenter = _viewFactory.CreateView<LeaderboardProfilePresenter>();
					_leaderboardProfilePresenter.DeactivateAnimation = true;
					_leaderboardProfilePresenter.transform.SetParent(transform, false);
					_leaderboardProfilePresenter.transform.localScale = Vector3.one;
					_leaderboardProfilePresenter.transform.position   = Vector3.zero;
				}
				_leaderboardProfilePresenter.SetUserProfile(_lobbyProfileModel.LeaderboardItemModel);
				_leaderboardProfilePresenter.gameObject.SetActive(true);
				AudioManager.Play("tab_select");
			}
		}

		private void OnSelectTopLeaderboardTab(bool status) {
			_topLeaderboardToggle.interactable = !status;
			_profileToggle.interactable        = status;
			if (status) {
				_leaderboardProfilePresenter?.gameObject.SetActive(false);
				// A popup that the profile tab hid is shown again together with the list.
				_leaderboardProfilePresenterPopup?.gameObject.SetActive(true);
				_loaderGameObject.gameObject.SetActive(true);
				_leaderboardService.GeLeaderboardItems(OnGetLeaderboard);
				AudioManager.Play("tab_select");
			}
		}

		private void OnLeaderboardItemClick(int index, LeaderboardItemModel itemModel) {
			// The popup opened here is recorded by OnOpenView when its OpenViewSignal arrives for
			// the popup layer.
			ViewFacade.OpenPopup<LeaderboardProfilePresenter>(itemModel);
		}

		private void OnOpenView(OpenViewSignal openViewSignal) {
			if (openViewSignal.ViewLayer != ViewLayers.PopupLayer) {
				return;
			}
			if (openViewSignal.Type == typeof(LeaderboardProfilePresenter)) {
				// The popup layer's current window is taken to be the profile popup that was just
				// opened.
				_leaderboardProfilePresenterPopup = _viewManager.GetLayerById(openViewSignal.ViewLayer).CurrentWindow;
			}
		}

		private void OnCloseView(CloseViewCompleteSignal closeViewSignal) {
			if (closeViewSignal.Type == typeof(LeaderboardProfilePresenter)) {
				_leaderboardProfilePresenterPopup = null;
			}
		}
	}
}
