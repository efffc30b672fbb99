/*
 * Connects the betting manager to a bet presenter for the player who is being spectated. It
 * follows target changes from the spectator manager and from SpectatePlayerSync. It redraws the
 * presenter when a bet is accepted, a count changes, betting opens or closes, or a prize arrives.
 * Updates for one target are ignored unless they match the current target, and OnDestroy removes
 * each handler that Start adds.
 */
using System.Diagnostics.CodeAnalysis;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Spectator;
using UniRx;
using UnityEngine;
using Zenject;

using JetBrains.Annotations;

namespace NORLAVEX.Battle.Betting {
	public class BettingWidget : MonoBehaviour {
		[SuppressMessage("Microsoft.Performance", "CS0414:FieldIsAssignedButItsValueIsNeverUsed", Justification =
			 "Injected in editor")]
		[Inject]
		[UsedImplicitly]
		private readonly IBettingManager _bettingManager;

		[SuppressMessage("Microsoft.Performance", "CS0414:FieldIsAssignedButItsValueIsNeverUsed", Justification =
			 "Injected in editor")]
		[Inject]
		[UsedImplicitly]
		private readonly IMessageSubscriber _messageSubscriber;

		[SuppressMessage("Microsoft.Performance", "CS0414:FieldIsAssignedButItsValueIsNeverUsed", Justification =
			 "Injected in editor")]
		[Inject]
		[UsedImplicitly]
		private readonly IBattleSpectatorManager _battleSpectatorManager;

		[SerializeField]
		[UsedImplicitly]
		private BetPresenter _betPresenter;

		private readonly CompositeDisposable _compositeDisposable = new CompositeDisposable();
		
		/// <summary>
		/// Stays -1 until Start sets the first spectated target.
		/// </summary>
		private int _targetId = -1;

		public void OnEndSpectatePlayerTeam() {
			_betPresenter.SetEnableTab(false);
		}

		private void Start() {
			// The presenter gets the manager before SetTarget runs, because the presenter's
			// SetTarget reads state from the manager.
			_betPresenter.Initialize(_bettingManager);
			SetTarget(_battleSpectatorManager.TargetId);

			_messageSubscriber.Subscribe<SpectatePlayerSync>(OnSpectatePlayerSync);
			_bettingManager.BetAccepted += OnBetAccepted;
			// A ReactiveProperty pushes its current value on subscribe, so SetState also runs once
			// here. The subscription is disposed through the composite in OnDestroy.
			_bettingManager.BettingAllowed.Subscribe(OnBettingAllowedStateChanged).AddTo(_compositeDisposable);
			_bettingManager.BetCountUpdated += OnBetCountUpdated;
			_bettingManager.PrizeReceived += OnPrizeReceived;
		}

		private void OnSpectatePlayerSync(SpectatePlayerSync spectatePlayerSync) {
			SetTarget(spectatePlayerSync.TargetId);
		}

		private void SetTarget(int targetId) {
			_targetId = targetId;
			_betPresenter.SetTarget(_targetId);

			int betCount = _bettingManager.GetBetCount(_targetId);
			// Reuses the count handler to show the new target's current count; the previous count
			// of 0 is not read by that handler.
			OnBetCountUpdated(_targetId, betCount, 0);
		}

		private void OnBetAccepted(int targetId) {
			if (targetId == _targetId) {
				_betPresenter.SetState();
			}
		}

		private void OnBettingAllowedStateChanged(bool allowed) {
			_betPresenter.SetState();
		}

		private void OnBetCountUpdated(int targetId, int betCount, int prevBetCount) {
			if (targetId == _targetId) {
				_betPresenter.UpdateBetsInfo(betCount);
			}
		}

		private void OnPrizeReceived(BetPrizeModel prize) {
			_betPresenter.SetPrize(prize);
			_betPresenter.SetState();
		}

		private void OnDestroy() {
			_messageSubscriber.Unsubscribe<SpectatePlayerSync>(OnSpectatePlayerSync);
			_bettingManager.BetAccepted -= OnBetAccepted;
			_compositeDisposable.Dispose();
			_bettingManager.BetCountUpdated -= OnBetCountUpdated;
			_bettingManager.PrizeReceived -= OnPrizeReceived;
		}
	}
}
