using System;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Unit;
using UnityEngine;

namespace NORLAVEX.Battle.Network
{
    /// <summary>
    /// The server sends position updates only for players within the relevant range of the local
    /// player. While the local player's target is farther away, the scanner asks the server for
    /// the target's position once per sync interval and publishes each answer as a position
    /// update of that player.
    /// </summary>
    public sealed class NetworkRelevanceScanner : IDisposable
    {
        private readonly float _range;
        private readonly IMessageSubscriber _messageSubscriber;
        private readonly IMessageSyncNotifier _messageSyncNotifier;
        private readonly IMessageNotifier _messageNotifier;
        private UnitIdMapper _idMapper;
        private IUnitController _player;
        private float _nextRequest;

        public NetworkRelevanceScanner(float range, IMessageSubscriber messageSubscriber,
            IMessageSyncNotifier messageSyncNotifier, IMessageNotifier messageNotifier)
        {
            _range = range;
            _messageSubscriber = messageSubscriber;
            _messageSyncNotifier = messageSyncNotifier;
            _messageNotifier = messageNotifier;
            _messageSubscriber.Subscribe<TargetPositionSync>(OnTargetPositionSync);
        }

        public void InitPlayer(UnitIdMapper idMapper, IUnitController player)
        {
            _idMapper = idMapper;
            _player = player;
        }

        public void Update()
        {
            var target = _player?.Target?.DestroyableController as IUnitController;
            if (target == null || Time.realtimeSinceStartup < _nextRequest)
                return;

            if (Vector3.Distance(_player.Position, target.Position) <= _range)
                return;

            _nextRequest = Time.realtimeSinceStartup + DebugSettings.Instance.Settings.SyncTime;
            var message = _messageNotifier.GetMessage<TargetPositionNotify>();
            message.TargetId = _idMapper.GetId(target);
            _messageNotifier.Send(message);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<TargetPositionSync>(OnTargetPositionSync);
        }

        /// <summary>
        /// The unit keeps its current body rotation; only its place on the ground changes.
        /// </summary>
        private void OnTargetPositionSync(TargetPositionSync targetPositionSync)
        {
            var unit = _idMapper?.GetItem(targetPositionSync.TargetId);
            if (unit == null)
                return;

            var message = _messageSyncNotifier.GetMessage<UpdatePositionSync>();
            message.PlayerId = targetPositionSync.TargetId;
            message.Position = new Vector3(targetPositionSync.Position.x, 0, targetPositionSync.Position.y);
            message.BodyRotation = unit.View.TransformContainer.rotation.eulerAngles;
            message.Time = targetPositionSync.Time;
            _messageSyncNotifier.Send(message);
        }
    }
}
