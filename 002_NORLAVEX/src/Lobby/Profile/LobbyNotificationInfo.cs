/*
 * Keeps six "something new" badge flags for the lobby. Each flag is restored from PlayerPrefs on
 * construction and written back whenever it changes, so it survives restarts. Each one is a
 * ReactiveProperty<bool> whose subscription mirrors it into an int key.
 */
using UniRx;
using UnityEngine;

namespace NORLAVEX.Lobby.Profile
{
    public sealed class LobbyNotificationInfo : ILobbyNotificationInfo
    {
        /// <summary>
        /// Each key stores 1 for true and 0 for false, and renaming a key loses the value saved
        /// under the old name.
        /// </summary>
        private const string NewUpgradePointsKey = "NewUpgradePoints";
        private const string NewCraftItemKey = "NewCraftItem";
        private const string NewBoostersKey = "NewBoosters";
        private const string NewQuestsKey = "NewQuests";
        private const string QuestUpdatedKey = "QuestUpdated";
        private const string FriendsUpdatedKey = "FriendsUpdated";
        
        
        public LobbyNotificationInfo()
        {
            // A missing key reads as 0, so a fresh install starts with every flag false, and any
            // stored value other than 1 also reads as false.
            NewUpgradePoints = new ReactiveProperty<bool>(PlayerPrefs.GetInt(NewUpgradePointsKey, 0) == 1);
            NewCraftItem = new ReactiveProperty<bool>(PlayerPrefs.GetInt(NewCraftItemKey, 0) == 1);
            NewBoosters = new ReactiveProperty<bool>(PlayerPrefs.GetInt(NewBoostersKey, 0) == 1);
            NewQuests = new ReactiveProperty<bool>(PlayerPrefs.GetInt(NewQuestsKey, 0) == 1);
            QuestsUpdated = new ReactiveProperty<bool>(PlayerPrefs.GetInt(QuestUpdatedKey, 0) == 1);
            FriendsUpdated = new ReactiveProperty<bool>(PlayerPrefs.GetInt(FriendsUpdatedKey, 0) == 1);
            
            // The subscriptions persist each change: setting NewQuests.Value to true stores 1
            // under "NewQuests".
            NewUpgradePoints.Subscribe(v =>
            {
                PlayerPrefs.SetInt(NewUpgradePointsKey, v ? 1 : 0);
            });
            NewCraftItem.Subscribe(v =>
            {
                PlayerPrefs.SetInt(NewCraftItemKey, v ? 1 : 0);
            });
            NewBoosters.Subscribe(v =>
            {
                PlayerPrefs.SetInt(NewBoostersKey, v ? 1 : 0);
            });
            NewQuests.Subscribe(v =>
            {
                PlayerPrefs.SetInt(NewQuestsKey, v ? 1 : 0);
            });
            QuestsUpdated.Subscribe(v =>
            {
                PlayerPrefs.SetInt(QuestUpdatedKey, v ? 1 : 0);
            });
            FriendsUpdated.Subscribe(v =>
            {
                PlayerPrefs.SetInt(FriendsUpdatedKey, v ? 1 : 0);
            });
        }
        
        /// <summary>
        /// These properties have no setter, so consumers change only .Value and the persisting
        /// subscriptions stay attached.
        /// </summary>
        public ReactiveProperty<bool> NewUpgradePoints { get; }
        public ReactiveProperty<bool> NewCraftItem { get; }
        public ReactiveProperty<bool> NewBoosters { get; }
        public ReactiveProperty<bool> NewQuests { get; }
        public ReactiveProperty<bool> QuestsUpdated { get; }
        public ReactiveProperty<bool> FriendsUpdated { get; }
    }
}
