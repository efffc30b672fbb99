/*
 * Creates the list item view for a status notification by looking up the notification's type in a
 * table of creator methods. Each creator clones a prefab from "Prefabs/Screens/Notifications/"
 * under the given parent through the Zenject container, so the view's components are injected.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Screens.StatusNotification;
using NORLAVEX.Lobby.Screens.StatusNotification.Domain;
using NORLAVEX.Lobby.Screens.StatusNotification.Items;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Factory
{
    public sealed class NotificationFactory : INotificationFactory
    {
        [Inject] private DiContainer _container;

        /// <summary>
        /// Keys are exact notification model types, and each value takes the parent transform and
        /// returns the cloned view.
        /// </summary>
        private readonly Dictionary<Type, Func<Transform, INotificationItemView>> _notificationViewMapping;

        public NotificationFactory()
        {
            // The table holds method delegates on this instance. _container is field-injected
            // after the constructor, but each creator reads it only when invoked, by which point
            // injection has filled it.
            _notificationViewMapping = new Dictionary<Type, Func<Transform, INotificationItemView>>
            {
                {typeof(CraftedNotification), CreateCraftNotification},
                {typeof(QuestFinishedNotification),CreateQuestNotification},
                {typeof(ForceCraftNotification),CreateForceCraftNotification},
                {typeof(BetResultNotification),CreateBetResultNotification},
                {typeof(ReferralRewardNotification),CreateReferralRewardNotification}
            };
            
        }

        public INotificationItemView CreateNotificationItemView(Type type, Transform parent)
        {
            // The lookup is by exact Type, so a subclass of a registered type, or any unregistered
            // type, makes the dictionary indexer throw KeyNotFoundException.
            return _notificationViewMapping[type].Invoke(parent);
        }

        #region Create

        private INotificationItemView CreateCraftNotification(Transform parent)
        {
            return _container.InstantiatePrefabResourceForComponent<CraftedItemView>(
                "Prefabs/Screens/Notifications/CraftedNotificationItem", parent);
        }

        private INotificationItemView CreateQuestNotification(Transform parent)
        {
            return _container.InstantiatePrefabResourceForComponent<QuestItemView>(
                "Prefabs/Screens/Notifications/QuestNotificationItem", parent);
        }

        private INotificationItemView CreateForceCraftNotification(Transform parent)
        {
            return _container.InstantiatePrefabResourceForComponent<ForceCraftItemView>(
                "Prefabs/Screens/Notifications/ForceCraftNotificationItem", parent);
        }

        private INotificationItemView CreateBetResultNotification(Transform parent)
        {
            return _container.InstantiatePrefabResourceForComponent<BetResultItemView>(
                "Prefabs/Screens/Notifications/BetResultNotificationItem", parent);
        }

        private INotificationItemView CreateReferralRewardNotification(Transform parent)
        {
            return _container.InstantiatePrefabResourceForComponent<ReferralRewardItemView>(
                "Prefabs/Screens/Notifications/ReferralRewardNotificationItem", parent);
        }
        #endregion
    }
}
