/*
 * Declares the lobby player profile: identity values, session and tutorial state, progression,
 * name, tag and skin, owned perks, outfits, upgrades and materials, mail and popup indicators,
 * tokens and a leaderboard entry. Most members are UniRx reactive properties or collections that
 * views can subscribe to; the rest are plain settable values or a plain list.
 */
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api.Model;
using UniRx;

namespace NORLAVEX.Lobby.Profile
{
    public interface ILobbyProfileModel
    {
        ReactiveProperty<string> AccountId { get; }

        ReactiveProperty<string> CharacterId { get; }

        /// <summary>
        /// A secret for device authentication, it stores on the user phone
        /// </summary>
        ReactiveProperty<string> Secret { get; }

        /// <summary>
        /// A plain settable string, unlike the reactive ids above, so changing it raises no
        /// notification.
        /// </summary>
        string SessionId { get; set; }
        bool TutorialCompleted { get; set; }
        ReactiveProperty<string> FacebookId { get; }
        string CountryCode { get; set; }
        ReactiveProperty<int> Xp { get; }
        ReactiveProperty<int> UpgradePoints { get; }
        ReactiveProperty<int> Level { get; }
        ReactiveProperty<string> Name { get; }
        ReactiveProperty<string> Tag { get; }
        ReactiveProperty<int> SkinId { get; }
        ReactiveCollection<IPerkModel> Perks { get; }
        ReactiveCollection<IOutfitModel> Outfits { get; }
        ReactiveCollection<CharacterUpgrade> Upgrades { get; }
        ReactiveProperty<int> NewMailsCount { get; }
        ReactiveProperty<bool> ContainsNewAutoPopup { get; }
        /// <summary>
        /// A plain List, not a ReactiveCollection, so adding or removing materials notifies no
        /// subscriber.
        /// </summary>
        List<Material> Materials { get; }
        ReactiveCollection<OutfitInProgress> OutfitsInProgress { get; }
        ReactiveProperty<int> Tokens { get; }
        LeaderboardItemModel LeaderboardItemModel { get; set; }
    }
}
