using System;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Core;
using NORLAVEX.Factory;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Safezone
{
    /// <summary>
    /// Keeps the safe zone from the server's announce, activate and restore messages: until it
    /// activates the zone is Src, then it shrinks toward Dst until the finish time and stays there.
    /// Each tick it follows the local player: it reports when the player crosses the zone edge and
    /// points toward Dst while the player is outside it. The world and minimap circles and the
    /// countdown read its state.
    /// </summary>
    public class SafezoneManager : IInitializable, ITickable, IDisposable
    {
        [Inject] private readonly IMessageSubscriber _messageSubscriber;
        [Inject] private readonly IBattleManager _battleManager;
        [Inject] private readonly IBattleFactory _battleFactory;

        private DateTime _activeAt;
        private DateTime _finishAt;
        private bool _userInside = true;
        private bool _pointerShown;
        private bool _viewsCreated;

        /// <summary>
        /// The flag tells whether the local player is inside the zone now; it is raised on each
        /// crossing of the edge.
        /// </summary>
        public event Action<bool> UserOutsideSafeZone;

        /// <summary>
        /// Distance to the edge of Dst and the bearing toward its centre, in degrees
        /// counter-clockwise from world +x.
        /// </summary>
        public event Action<float, float> ShowSafezonePointer;

        public event Action HideSafezonePointer;

        public bool IsAnnounced { get; private set; }

        public bool IsActivated { get; private set; }

        public SafezoneArea Src { get; private set; }

        public SafezoneArea Dst { get; private set; }

        public SafezoneArea Current
        {
            get
            {
                if (!IsActivated)
                {
                    return Src;
                }

                var duration = (_finishAt - _activeAt).TotalSeconds;
                var progress = duration > 0 ? (TimerManager.ServerTime - _activeAt).TotalSeconds / duration : 1;
                return Src.Lerp(Dst, Mathf.Clamp01((float) progress));
            }
        }

        public TimeSpan TimeToActivate => IsActivated ? TimeSpan.Zero : _activeAt - TimerManager.ServerTime;

        public TimeSpan TimeToFinish => IsActivated ? _finishAt - TimerManager.ServerTime : TimeSpan.Zero;

        public void Initialize()
        {
            _messageSubscriber.Subscribe<SafezoneAnnounceSync>(OnAnnounce);
            _messageSubscriber.Subscribe<SafezoneActivateSync>(OnActivate);
            _messageSubscriber.Subscribe<SafezoneRestoreSync>(OnRestore);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<SafezoneAnnounceSync>(OnAnnounce);
            _messageSubscriber.Unsubscribe<SafezoneActivateSync>(OnActivate);
            _messageSubscriber.Unsubscribe<SafezoneRestoreSync>(OnRestore);
        }

        /// <summary>
        /// Forgets the activation and the player's side of the edge; an announced zone stays
        /// announced.
        /// </summary>
        public void Reset()
        {
            IsActivated = false;
            _userInside = true;
            SetPointerHidden();
        }

        /// <summary>
        /// True when the zone is active and the position lies outside it.
        /// </summary>
        public bool UserGetDamage(Vector3 position)
        {
            return IsActivated && !Current.Contains(new Vector2(position.x, position.z));
        }

        public void Tick()
        {
            var player = _battleManager.PlayerUnitController;
            if (!IsAnnounced || player == null)
            {
                return;
            }

            var position = player.View.MoveTransform.position;
            var ground = new Vector2(position.x, position.z);

            var inside = Current.Contains(ground);
            if (inside != _userInside)
            {
                _userInside = inside;
                UserOutsideSafeZone?.Invoke(inside);
            }

            var toCenter = Dst.Center - ground;
            var distanceToEdge = toCenter.magnitude - Dst.Radius;
            if (distanceToEdge > 0f)
            {
                _pointerShown = true;
                ShowSafezonePointer?.Invoke(distanceToEdge, Mathf.Atan2(toCenter.y, toCenter.x) * Mathf.Rad2Deg);
            }
            else
            {
                SetPointerHidden();
            }
        }

        private void OnAnnounce(SafezoneAnnounceSync message)
        {
            Announce(message.Src, message.Dst, TimerManager.ServerTime + message.ActiveIn);
        }

        private void OnActivate(SafezoneActivateSync message)
        {
            if (!IsAnnounced)
            {
                return;
            }

            _activeAt = TimerManager.ServerTime;
            _finishAt = _activeAt + message.FinishIn;
            IsActivated = true;
        }

        /// <summary>
        /// A restored battle gets the zone back with its server times; a zone past its activation
        /// time is active at once.
        /// </summary>
        private void OnRestore(SafezoneRestoreSync message)
        {
            if (!message.Exists)
            {
                return;
            }

            Announce(message.Src, message.Dst, message.ActiveAt);
            _finishAt = message.FinishAt;
            IsActivated = TimerManager.ServerTime >= message.ActiveAt;
        }

        private void Announce(SafezoneArea src, SafezoneArea dst, DateTime activeAt)
        {
            Src = src;
            Dst = dst;
            _activeAt = activeAt;
            IsActivated = false;
            IsAnnounced = true;

            if (!_viewsCreated)
            {
                _viewsCreated = true;
                _battleFactory.CreateSafezone();
                _battleFactory.CreateSafezoneNotification();
            }
        }

        private void SetPointerHidden()
        {
            if (_pointerShown)
            {
                _pointerShown = false;
                HideSafezonePointer?.Invoke();
            }
        }
    }
}
