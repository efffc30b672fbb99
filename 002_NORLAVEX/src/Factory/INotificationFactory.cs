/*
 * Declares one builder that makes a notification item view from a runtime Type, under a parent
 * transform.
 */
using System;
using NORLAVEX.Lobby.Screens.StatusNotification;
using UnityEngine;

namespace NORLAVEX.Factory
{
    public interface INotificationFactory
    {
        INotificationItemView CreateNotificationItemView(Type type, Transform parentTransform);
    }
}
