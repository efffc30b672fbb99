/*
 * Keeps the client's betting state for a battle: the token balance, the targets this player has
 * bet on, the bet count for each target, and whether the player has won. A bet is requested
 * through a notify message and is recorded only when the matching sync message arrives; tokens are
 * deducted then and events fire for the widgets. Subclasses supply the bet cost and decide when
 * betting is allowed, and that check runs on battle finish and on every statistics update.
 * Initialize and Dispose must be paired so the message and statistics handlers are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Base;
using Loging;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Statistics;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Screens.Workshop.Materials;
using NORLAVEX.UI.Screens.Rewards;
using UniRx;
using Zenject;

using JetBrains.Annotations;

namespace NORLAVEX.Battle.Betting {
	public abstract class BettingManager : IBettingManager, IInitializable, IDisposable {
		[Inject]
		[UsedImplicitly]
		private readonly IDesignSnapshot _designSnapshot;

		[Inject]
		[UsedImplicitly]
		private readonly IGameStatisticsService _gameStatisticsService;

		[Inject]
		[UsedImplicitly]
		private readonly IMessageNotifier _messageNotifier;

		[Inject]
		[UsedImplicitly]
		private readonly IMessageSubscriber _messageSubscriber;

		[Inject]
		[UsedImplicitly]
		private readonly BattleManager _battleManager;

		/// <summary>
		/// Number of bets from all players for each target id, filled only from BetPlayerSync.
		/// </summary>
		private readonly Dictionary<int, int> _betCountPerPlayer;
		/// <summary>
		/// Target ids the local player has bet on; each id is added at most once.
		/// </summary>
		private readonly List<int> _playerBets;
		
		protected abstract int CostInTokens { get; }

		protected BettingManager() {
			_playerBets = new List<int>();
			_betCountPerPlayer = new Dictionary<int, int>();
			// Betting starts closed until a subclass's CheckMinPlayerCount opens it.
			BettingAllowed = new ReactiveProperty<bool>(false);
		}

		public ReactiveProperty<bool> BettingAllowed {
			get;
			private set;
		}

		public int Tokens { get; set; }

		public bool Win {
			get;
			private set;
		}

		public bool EnoughTokens {
			get { return Tokens >= CostInTokens; }
		}

		protected IMessageNotifier MessageNotifier {
			get { return _messageNotifier; }
		}

		protected IMessageSubscriber MessageSubscriber {
			get { return _messageSubscriber; }
		}

		protected IDesignSnapshot DesignSnapshot {
			get { return _designSnapshot; }
		}

		protected BattleManager BattleManager {
			get { return _battleManager; }
		}

		protected IGameStatisticsService GameStatisticsService {
			get { return _gameStatisticsService; }
		}

		public virtual void Initialize() {
			_messageSubscriber.Subscribe<BattleAwaitSync>(OnBattleAwaitSync);
			_messageSubscriber.Subscribe<BattleRestoreSync>(OnBattleRestoreSync);
			_messageSubscriber.Subscribe<BattleFinishedSync>(OnBattleFinish);
			_messageSubscriber.Subscribe<BetPlayerSync>(OnBetPlayerSync);
			_messageSubscriber.Subscribe<BetPrizeSync>(OnBetPrizeSync);
			_gameStatisticsService.StatisticsUpdateEvent += OnGameStatisticsUpdate;
		}

		public virtual void Dispose() {
			_messageSubscriber.Unsubscribe<BattleAwaitSync>(OnBattleAwaitSync);
			_messageSubscriber.Unsubscribe<BattleRestoreSync>(OnBattleRestoreSync);
			_messageSubscriber.Unsubscribe<BattleFinishedSync>(OnBattleFinish);
			_messageSubscriber.Unsubscribe<BetPlayerSync>(OnBetPlayerSync);
			_messageSubscriber.Unsubscribe<BetPrizeSync>(OnBetPrizeSync);
			_gameStatisticsService.StatisticsUpdateEvent -= OnGameStatisticsUpdate;
		}

		public void PlaceBet(int targetId) {
			// The token check here is only local; tokens are deducted later in OnBetPlayerSync,
			// when the bet comes back as a sync message.
			if (!EnoughTokens)return;

			BetPlayerNotify betPlayerNotify = _messageNotifier.GetMessage<BetPlayerNotify>();
			betPlayerNotify.TargetId = targetId;
			MessageNotifier.Send(betPlayerNotify);
		}

		public bool IsBetMade(int targetId) {
			return _playerBets.Contains(targetId);
		}

		public int GetBetCount(int targetId) {
			// TryGetValue leaves count at 0 when a target has no bets, so unknown ids return 0.
			int count;
			_betCountPerPlayer.TryGetValue(targetId, out count);
			return count;
		}

		protected abstract void CheckMinPlayerCount();

		private void OnBattleAwaitSync(BattleAwaitSync battleAwaitSync) {
			Tokens = battleAwaitSync.Tokens;
		}

		private void OnBattleRestoreSync(BattleRestoreSync battleRestoreSync) {
			Tokens = battleRestoreSync.Tokens;
		}

		private void OnBattleFinish(BattleFinishedSync battleFinishedSync) {
			CheckMinPlayerCount();
		}

		public delegate void BetAcceptedDelegate(int targetId);

		public event BetAcceptedDelegate BetAccepted;

		public delegate void BetCountUpdatedDelegate(int targetId, int betCount, int prevBetCount);

		public event BetCountUpdatedDelegate BetCountUpdated;

		public event Action<BetPrizeModel> PrizeReceived;

		private void OnBetPlayerSync(BetPlayerSync betPlayerSync) {
			int targetId = betPlayerSync.TargetId;
			// Only the local player's first bet on a target costs tokens and raises BetAccepted. A
			// repeated sync for the same target is not charged again, but the count below still
			// rises.
			if (betPlayerSync.PlayerId == BattleManager.PlayerId && !_playerBets.Contains(targetId)) {
				Tokens -= CostInTokens;
				_playerBets.Add(targetId);

				if (BetAccepted != null) {
					BetAccepted(targetId);
				}
			}

			if (_betCountPerPlayer.ContainsKey(targetId)) {
				_betCountPerPlayer[targetId]++;
				if (BetCountUpdated != null) {
					// The previous count is the new count minus one; for example, 3 and 2 after
					// the increment.
					BetCountUpdated(targetId, _betCountPerPlayer[targetId], _betCountPerPlayer[targetId] - 1);
				}
			}
			else {
				_betCountPerPlayer.Add(targetId, 1);
				if (BetCountUpdated != null) {
					BetCountUpdated(targetId, 1, 0);
				}
			}
		}

		private void OnBetPrizeSync(BetPrizeSync betPrizeSync) {
			List<MaterialItemModel> materialsModel = new List<MaterialItemModel>();
			List<int> uniqueMaterialIds = new List<int>();

			//creating MaterialItemModels and merge them for optimization view
			foreach (var materialId in betPrizeSync.MaterialIds) {
				// Each material id is handled once, and repeats fold into one model whose amount
				// is how often the id occurs; for example, ids 5, 5, 7 give amounts 2 and 1.
				if (!uniqueMaterialIds.Contains(materialId)) {
					var material =
						_designSnapshot.Materials.Find(
							m => m.Id == materialId);

					// An id missing from the design snapshot is logged and skipped. It is not
					// added to uniqueMaterialIds, so each repeat of that id logs again.
					if (material == null) {
						LogService.Error(this, $"material with id {materialId} not found");
						continue;
					}

					uniqueMaterialIds.Add(materialId);
					materialsModel.Add(
						new MaterialItemModel(betPrizeSync.MaterialIds.Count(m => m == materialId), material));
				}
			}

			// Win is set by any prize message, even one with no materials, and the presenters use
			// it to switch to the win panel.
			Win = true;

			if (PrizeReceived != null) {
				PrizeReceived(new BetPrizeModel(materialsModel, betPrizeSync.Soft, betPrizeSync.Hard, betPrizeSync.Tokens));
			}
		}

		private void OnGameStatisticsUpdate() {
			CheckMinPlayerCount();
		}
	}
}
