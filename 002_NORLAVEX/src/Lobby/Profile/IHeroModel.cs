/*
 * Declares a hero: a read-only id and level, and reactive upgrade points, available points, an
 * inactive flag and four stat values, plus reactive collections of perks, outfits and upgrades.
 * Subscribers see changes through the UniRx types.
 */
using UniRx;

namespace NORLAVEX.Lobby.Profile
{
    public interface IHeroModel
    {
        int Id { get; }
        int Level { get; }
        ReactiveProperty<int> UpgradePoints { get; }
        ReactiveProperty<bool> Inactive { get; }
        ReactiveProperty<int> AvailablePoints { get; }

        ReactiveProperty<int> Vitality { get; }
        ReactiveProperty<int> WeaponArts { get; }
        ReactiveProperty<int> Speed { get; }
        ReactiveProperty<int> Survival { get; }

        ReactiveCollection<int> Perks { get; }
        ReactiveCollection<int> Outfits { get; }
        ReactiveCollection<UpgradeModel> Upgrades { get; }
    }
}
