using JetBrains.Annotations;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Minimap;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Factory;
using NORLAVEX.UI.Game.BattleStats;
using Zenject;

namespace NORLAVEX.Battle.UI
{
    /// <summary>
    /// Base battle UI lifecycle: the battle's own HUD (the alive count, the player's inventory and
    /// pickup window, the minimap) appears when the battle starts and the alive count goes when
    /// the player's battle finishes, when the minimap no longer opens the world map; game-mode
    /// variants add their own elements in the overrides.
    /// </summary>
    public class BattleUiManager : IUiManager, IInitializable
    {
        [Inject, UsedImplicitly]
        private readonly IUiFactory _uiFactory;

        [Inject, UsedImplicitly]
        private readonly IMessageSubscriber _messageSubscriber;

        [Inject, UsedImplicitly]
        private readonly IInventoryUiFactory _inventoryUiFactory;

        [Inject, UsedImplicitly]
        private readonly IBattleManager _battleManager;

        [Inject, UsedImplicitly]
        private readonly IViewManager _viewManager;

        [Inject, UsedImplicitly]
        private readonly IMinimapController _minimapController;

        private BattleStatsView _battleStats;

        protected IUiFactory UiFactory => _uiFactory;

        public virtual void Initialize()
        {
            _messageSubscriber.Subscribe<BattleStartedSync>(OnBattleStarted);
            _messageSubscriber.Subscribe<BattleFinishedSync>(OnBattleFinished);
        }

        public virtual void BattleStart()
        {
            _battleStats = _uiFactory.CreateBattleStats();
            var player = _battleManager.PlayerUnitController;
            if (player != null)
            {
                _inventoryUiFactory.CreateInventoryView(_viewManager.CurrentCanvas.transform, player.Inventory);
                _inventoryUiFactory.CreatePickupWindow(_viewManager.CurrentCanvas.transform, player);
            }

            _minimapController.BattleStart();
        }

        public virtual void BattleFinish()
        {
            _battleStats.gameObject.SetActive(false);
            _minimapController.BattleEnd();
        }

        public virtual void Dispose()
        {
            _messageSubscriber.Unsubscribe<BattleStartedSync>(OnBattleStarted);
            _messageSubscriber.Unsubscribe<BattleFinishedSync>(OnBattleFinished);
        }

        private void OnBattleStarted(BattleStartedSync message)
        {
            if (_battleStats == null)
            {
                BattleStart();
            }
        }

        private void OnBattleFinished(BattleFinishedSync message)
        {
            if (_battleStats != null)
            {
                BattleFinish();
            }
        }
    }
}
