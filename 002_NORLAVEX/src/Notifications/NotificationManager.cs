using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Loging;
using Newtonsoft.Json;
using NORLAVEX.Notifications.Adapters;
using NORLAVEX.Notifications.Messages;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Notifications
{
    public class NotificationManager : INotificationManager, IInitializable, ITickable
    {
        private const           int      UpdateTime                   = 1;
        private static readonly TimeSpan CancelNotificationSecondsOnAir = TimeSpan.FromSeconds(10);

        // This extra delay is needed in order to allow a player continue growing a character when she/he has decided to update the game in Google App Store.
        private static readonly TimeSpan OffsetTime = TimeSpan.FromSeconds(300);

        private Dictionary<Type, INotificationMessage> _availableNotifications;
        private INotificationAdapter                   _notificationAdapter;
        private string                                 _path;
        private Dictionary<int, DateTime>              _notificationsIds;
        private float                                  _lastUpdateTime;

        public void SendNotification<T>() where T : INotificationMessage
        {
            if (_notificationAdapter == null)
            {
                return;
            }

            INotificationMessage notificationMessage;
            if (_availableNotifications.TryGetValue(typeof(T), out notificationMessage) == false)
            {
                return;
            }

            if (_notificationsIds.ContainsKey(notificationMessage.Id))
            {
                CancelNotification<T>();
            }

            LogService.Log(this, LogType.Notification, "Send notification: {0}", notificationMessage.ToString());

            notificationMessage.Clear();

            _notificationsIds.Add(notificationMessage.Id, DateTime.UtcNow);
            _notificationAdapter.SendNotification(notificationMessage);

            Save();
        }

        public void SendNotification<T>(TimeSpan delay, params object[] messageArgs) where T : INotificationMessage
        {
            if (_notificationAdapter == null)
            {
                return;
            }

            INotificationMessage notification;
            if (_availableNotifications.TryGetValue(typeof(T), out notification) == false)
            {
                return;
            }

            if (_notificationsIds.ContainsKey(notification.Id))
            {
                CancelNotification<T>();
            }

            notification.Clear();
            notification.DelayTime = delay + OffsetTime;
            notification.UpdateMessageArgs(messageArgs);

            LogService.Log(this, LogType.Notification, "Send notification: {0}", notification.ToString());

            _notificationsIds.Add(notification.Id, DateTime.UtcNow);
            _notificationAdapter.SendNotification(notification);

            Save();
        }

        public void CancelNotification<T>() where T : INotificationMessage
        {
            CancelNotification(typeof(T));
        }

        public void CancelNotification(Type type)
        {
            if (_notificationAdapter == null)
            {
                return;
            }

            INotificationMessage notification;
            if (_availableNotifications.TryGetValue(type, out notification) == false)
            {
                return;
            }

            LogService.Log(this, LogType.Notification, "Cancel notification: {0}", notification.ToString());

            _notificationsIds.Remove(notification.Id);
            _notificationAdapter.CancelNotification(notification);

            Save();
        }

        public void CancelAllNotification()
        {
            if (_notificationAdapter == null)
            {
                return;
            }

            LogService.Log(this, LogType.Notification, "Cancel all notifications");

            if (_notificationAdapter.CancelAllNotification())
            {
                return;
            }

            foreach (var pair in _availableNotifications)
            {
                CancelNotification(pair.Key);
            }
        }

        public void ClearNotification<T>() where T : INotificationMessage
        {
            if (_notificationAdapter == null)
            {
                return;
            }

            INotificationMessage notificationMessage;
            if (_availableNotifications.TryGetValue(typeof(T), out notificationMessage) == false)
            {
                return;
            }

            LogService.Log(this, LogType.Notification, "Clear notification: {0}", notificationMessage.ToString());

            _notificationAdapter.ClearNotification(notificationMessage);
        }

        public void ClearAllNotification()
        {
            if (_notificationAdapter == null)
            {
                return;
            }

            LogService.Log(this, LogType.Notification, "Clear all notification");
            _notificationAdapter.ClearAllNotification();
        }

        public void Initialize()
        {
            _availableNotifications = new Dictionary<Type, INotificationMessage>
            {
                { typeof(ThreeDaysIdleNotification), new ThreeDaysIdleNotification(1) },
                { typeof(WeekIdleNotification),       new WeekIdleNotification(2) },
                { typeof(DailyStuffFirstNotification),  new DailyStuffFirstNotification(3) },
                { typeof(DailyStuffSecondNotification), new DailyStuffSecondNotification(4) },
                { typeof(CraftCompleteNotification),    new CraftCompleteNotification(5) },
            };

            _notificationsIds = new Dictionary<int, DateTime>();

#if UNITY_ANDROID
            _notificationAdapter = new AndroidNotificationAdapter();
#endif

            _lastUpdateTime = 0f;
            _path           = Application.persistentDataPath + "/PushNotification.json";

            if (!File.Exists(_path))
            {
                return;
            }

            try
            {
                var fileData = File.ReadAllText(_path);
                _notificationsIds = JsonConvert.DeserializeObject<Dictionary<int, DateTime>>(fileData);
            }
            catch (Exception e)
            {
                LogService.Error(this, LogType.Notification, e.ToString());
            }
            finally
            {
                _notificationsIds = _notificationsIds ?? new Dictionary<int, DateTime>();
            }
        }

        public void Tick()
        {
            if (_notificationsIds.Count == 0)
            {
                return;
            }

            if (_availableNotifications.Count == 0)
            {
                return;
            }

            if (_lastUpdateTime <= UpdateTime)
            {
                _lastUpdateTime += Time.deltaTime;
                return;
            }

            var notificationsInfoCopy = new Dictionary<int, DateTime>(_notificationsIds);
            foreach (var notificationInfo in notificationsInfoCopy)
            {
                // Get notification by id.
                var notificationInfoById = _availableNotifications.Values.FirstOrDefault(n => n.Id == notificationInfo.Key);
                if (notificationInfoById != null && notificationInfoById.RepeatInterval == RepeatInterval.None
                    && notificationInfo.Value + notificationInfoById.DelayTime + CancelNotificationSecondsOnAir <= DateTime.UtcNow)
                {
                    CancelNotification(notificationInfoById.GetType());
                }
            }

            _lastUpdateTime = 0f;
        }

        private void Save()
        {
            var fileData = JsonConvert.SerializeObject(_notificationsIds);
            File.WriteAllText(_path, fileData);
        }
    }
}
