/*
 * Schedules toast notifications on a single toast view and forwards kill notifications to a kill
 * feed. Initialize creates both views through the UI factory and hooks the per-frame update. Each
 * frame, if no toast is active and the queue is not empty, the next queued toast is shown. The
 * view's finish event clears the active toast, which lets the next one through.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core;
using NORLAVEX.UI.Game.ToastNotification.Domain;
using NORLAVEX.UI.Game.ToastNotification.Kill;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Room;
using Zenject;

namespace NORLAVEX.UI.Game.ToastNotification
{
    public class ToastNotificationManager : IToastNotificationManager, IInitializable, IDisposable
    {
        /// <summary>
        /// First-in, first-out: queued toasts are shown in the order they were added.
        /// </summary>
        private readonly Queue<IToastNotification> _notifications;

        [Inject, UsedImplicitly] private IUiFactory _uiFactory;
        [Inject, UsedImplicitly] private IUpdateSubscriber _updateSubscriber;
        [Inject, UsedImplicitly] private IRoomModel _roomModel;

        private IToastNotificationView _toastNotificationView;
        private IToastNotification _activeNotification;
        private KillFeedView _killFeedView;
        
        public ToastNotificationManager()
        {
            _notifications = new Queue<IToastNotification>();
        }

        #region IToastNotificationManager members

        public void AddNotification(IToastNotification notification)
        {
            _notifications.Enqueue(notification);
        }

        /// <summary>
        /// Skips the queue and replaces whatever is showing. Queued toasts wait until this one's
        /// finish event clears the active slot.
        /// </summary>
        public void ShowSingleNotification(IToastNotification notification)
        {
            _activeNotification = notification;
            _toastNotificationView.ApplyNotification(_activeNotification);
        }

        /// <summary>
        /// Kill notifications leave the active toast and the queue untouched.
        /// </summary>
        public void ShowKillNotification(IToastNotification notification)
        {
            _killFeedView.ApplyNotification(notification);
        }

        #endregion
        
        #region IInitializable implementation

        public void Initialize()
        {
            _updateSubscriber.UpdateEvent += OnUpdate;
            
            // The views are created here, so every Show call and AddNotification processing
            // depends on Initialize having run.
            _toastNotificationView = _uiFactory.CreateToastNotification();
            _toastNotificationView.FinishEvent += OnNotificationFinish;
            
            _killFeedView = _uiFactory.CreateKillFeedView();
            _killFeedView.SetupMode(_roomModel.GameMode);
        }

        public void Dispose()
        {
            _updateSubscriber.UpdateEvent -= OnUpdate;
            _toastNotificationView.FinishEvent -= OnNotificationFinish;
        }
        
        #endregion
        
        #region Event handlers

        private void OnUpdate(float deltaTime)
        {
            if (_notifications.Count == 0) return;

            // Only one toast is shown at a time, and the queue drains only after FinishEvent.
            if (_activeNotification != null) return;
            
            ShowNotification();
        }
        
        private void OnNotificationFinish()
        {
            _activeNotification = null;
        }
        
        #endregion
        
        private void ShowNotification()
        {
            _activeNotification = _notifications.Dequeue();
            _toastNotificationView.ApplyNotification(_activeNotification);
        }
    }
}
