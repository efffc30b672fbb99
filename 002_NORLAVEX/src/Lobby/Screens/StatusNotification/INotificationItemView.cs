/*
 * A status notification item view applies one IStatusNotification model taken from the Domain
 * namespace.
 */
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Screens.StatusNotification
{
    public interface INotificationItemView
    {
        void ApplyModel(Domain.IStatusNotification model);
    }
}
