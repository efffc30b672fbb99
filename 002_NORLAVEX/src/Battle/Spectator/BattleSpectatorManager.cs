using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Battle.Domain;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Popups;
using NORLAVEX.Battle.Popups.BattleFinish;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Core.ZenjectUi.Signals;
using Zenject;

namespace NORLAVEX.Battle.Spectator
{
    /// <summary>
    /// After the local player's battle ends: keeps the result, shows the finish popup and, once a
    /// spectator popup is set, watches another living player (first the killer), moving on when
    /// the watched one dies. Each switch marks the watched model, turns the camera to it and asks the
    /// server to spectate it. With nobody left to watch it fires SpectateDisconnectSignal.
    /// </summary>
    public class BattleSpectatorManager : IBattleSpectatorManager, IInitializable, IDisposable
    {
        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private readonly IMessageNotifier _messageNotifier;
        [Inject, UsedImplicitly] private readonly IBattleManager _battleManager;
        [Inject, UsedImplicitly] private readonly UnitIdMapper _unitIdMapper;
        [Inject, UsedImplicitly] private readonly ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private bool _spectating;
        private int _killerId = -1;
        private PlayerKilledModel _playerKilledModel;

        public int TargetId { get; private set; } = -1;

        public BattleFinishModel UserBattleResult { get; set; }

        protected UnitIdMapper UnitIdMapper => _unitIdMapper;

        public void Initialize()
        {
            _messageSubscriber.Subscribe<BattleFinishedSync>(OnBattleFinished);
            _messageSubscriber.Subscribe<PlayerKilledSync>(OnPlayerKilled);
            _signalBus.Subscribe<SetViewSignal>(OnSetView);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<BattleFinishedSync>(OnBattleFinished);
            _messageSubscriber.Unsubscribe<PlayerKilledSync>(OnPlayerKilled);
            _signalBus.TryUnsubscribe<SetViewSignal>(OnSetView);
        }

        /// <summary>
        /// Watches the player's killer, or anyone alive when the killer is unknown.
        /// </summary>
        public virtual void StartSpectating()
        {
            if (_killerId >= 0)
            {
                TrySpectate(_killerId);
            }
            else
            {
                SpectateRandomAlivePlayer();
            }
        }

        public void SpectateNext()
        {
            SpectateNextPlayer(TargetId);
        }

        protected virtual void SpectateNextPlayer(int current)
        {
            var nextId = SelectNext(current, GetAlivePlayers());
            if (nextId == null)
            {
                _signalBus.Fire(new SpectateDisconnectSignal());
            }
            else if (nextId != -1)
            {
                SpectatePlayer(nextId.Value);
            }
        }

        protected virtual void SpectateRandomAlivePlayer()
        {
            var alive = GetAlivePlayers();
            if (alive.Count == 0)
            {
                _signalBus.Fire(new SpectateDisconnectSignal());
                return;
            }

            SpectatePlayer(alive.Keys.ElementAt(UnityEngine.Random.Range(0, alive.Count)));
        }

        /// <summary>
        /// Watches the player with this id if it is alive, anyone alive otherwise.
        /// </summary>
        protected virtual void TrySpectate(int id)
        {
            var unit = _unitIdMapper.GetItem(id);
            if (unit != null && unit.Model.IsAlive && id != _battleManager.PlayerId)
            {
                SpectatePlayer(id);
            }
            else
            {
                SpectateRandomAlivePlayer();
            }
        }

        protected virtual void UpdateModel(int id, bool isSpectatorTarget)
        {
            var unit = _unitIdMapper.GetItem(id);
            if (unit != null)
            {
                unit.Model.IsSpectatorTarget = isSpectatorTarget;
            }
        }

        protected virtual void ShowFinishPopup(BattleFinishPopUpModel battleFinishModel)
        {
            _viewFacade.OpenPopup<BattleFinishPopup>(battleFinishModel);
        }

        protected void SpectatePlayer(int id)
        {
            if (TargetId >= 0)
            {
                UpdateModel(TargetId, false);
            }

            TargetId = id;
            UpdateModel(id, true);

            var unit = _unitIdMapper.GetItem(id);
            if (unit != null && _battleManager.BattleCamera != null)
            {
                _battleManager.BattleCamera.CameraSettings.Target = unit.View.CameraTarget;
            }

            var notify = _messageNotifier.GetMessage<SpectatePlayerNotify>();
            notify.TargetId = id;
            _messageNotifier.Send(notify);
        }

        /// <summary>
        /// The candidate after current in id order, wrapping round to the lowest. Null when there
        /// are no candidates, -1 when current is the only one.
        /// </summary>
        protected int? SelectNext(int current, Dictionary<int, IUnitController> unitsById)
        {
            if (unitsById.Count == 0)
            {
                return null;
            }

            var ids = unitsById.Keys.OrderBy(id => id).ToList();
            if (ids.Count == 1 && ids[0] == current)
            {
                return -1;
            }

            foreach (var id in ids)
            {
                if (id > current)
                {
                    return id;
                }
            }

            return ids[0];
        }

        private Dictionary<int, IUnitController> GetAlivePlayers()
        {
            return _unitIdMapper.ItemById
                .Where(pair => pair.Key != _battleManager.PlayerId && pair.Value.Model.IsAlive)
                .ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        private void OnBattleFinished(BattleFinishedSync message)
        {
            UserBattleResult = message.BattleFinishModel;
            ShowFinishPopup(new BattleFinishPopUpModel
            {
                BattleFinishedModel = message.BattleFinishModel,
                PlayerKilledModel = _playerKilledModel
            });
        }

        private void OnSetView(SetViewSignal signal)
        {
            if (!_spectating && (signal.Type == typeof(SoloBattleSpectatorPopup) || signal.Type == typeof(SquadBattleSpectatorPopup)))
            {
                _spectating = true;
                StartSpectating();
            }
        }

        /// <summary>
        /// Remembers how and by whom the local player was killed; a death of the watched player
        /// moves on to the next one.
        /// </summary>
        private void OnPlayerKilled(PlayerKilledSync message)
        {
            if (message.PlayerId == _battleManager.PlayerId)
            {
                _playerKilledModel = message.PlayerKilledModel;
                var impact = message.PlayerKilledModel?.ImpactOfDeath as ImpactOfPlayer;
                _killerId = impact != null ? impact.KillerId : -1;
            }
            else if (_spectating && message.PlayerId == TargetId)
            {
                SpectateNextPlayer(TargetId);
            }
        }
    }
}
