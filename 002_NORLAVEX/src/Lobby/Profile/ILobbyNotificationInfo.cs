/*
 * Declares reactive boolean flags that lobby UI can observe for new upgrade points, craft items,
 * boosters and quests, and for quest and friend updates.
 */
using NORLAVEX.Lobby.Rest.Api.Model;
using UniRx;

namespace NORLAVEX.Lobby.Profile
{
    public interface ILobbyNotificationInfo
    {
        ReactiveProperty<bool> NewUpgradePoints { get; }
        ReactiveProperty<bool> NewCraftItem { get; }
        ReactiveProperty<bool> NewBoosters { get; }
        ReactiveProperty<bool> NewQuests { get; }
        ReactiveProperty<bool> QuestsUpdated { get; }
        ReactiveProperty<bool> FriendsUpdated { get; }
    }
}
