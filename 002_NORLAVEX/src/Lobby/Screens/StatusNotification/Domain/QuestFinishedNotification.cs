/*
 * Status notification model holding the finished quest's info for QuestItemView.
 */
using NORLAVEX.Lobby.Profile;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.StatusNotification.Domain
{
    public class QuestFinishedNotification : IStatusNotification
    {
        public IQuestInfo QuestInfo { get; set; }
    }
}
