/*
 * Hero state keyed by Id with a fixed Level. The stat values, flag and lists are reactive
 * containers created empty, so views can subscribe before data arrives and react as it is filled.
 */
using NORLAVEX.Lobby.Rest.Api.Model;
using UniRx;

namespace NORLAVEX.Lobby.Profile
{
    public sealed class HeroModel : IHeroModel
    {
        /// <summary>
        /// Only id and level come from the caller. Every reactive property starts at its type's
        /// default (0 or false), and each collection starts empty.
        /// </summary>
        public HeroModel(int id, int level)
        {
            Id = id;
            Level = level;
            UpgradePoints 	= new ReactiveProperty<int>();
            Inactive 		= new ReactiveProperty<bool>();
            AvailablePoints = new ReactiveProperty<int>();
            Vitality 		= new ReactiveProperty<int>();
            WeaponArts 		= new ReactiveProperty<int>();
            Speed 			= new ReactiveProperty<int>();
            Survival 		= new ReactiveProperty<int>();
            Perks 			= new ReactiveCollection<int>();
            Outfits 		= new ReactiveCollection<int>();
            Upgrades 		= new ReactiveCollection<UpgradeModel>();
        }


        /// <summary>
        /// Id and Level are read-only, so reflecting a new level means building a new HeroModel.
        /// </summary>
        public int Id { get; }
        public int Level { get; }
        public ReactiveProperty<int> UpgradePoints { get; }
        public ReactiveProperty<bool> Inactive { get; }
        public ReactiveProperty<int> AvailablePoints { get; }
        public ReactiveProperty<int> Vitality { get; }
        public ReactiveProperty<int> WeaponArts { get; }
        public ReactiveProperty<int> Speed { get; }
        public ReactiveProperty<int> Survival { get; }
        public ReactiveCollection<int> Perks { get; }
        public ReactiveCollection<int> Outfits { get; }
        public ReactiveCollection<UpgradeModel> Upgrades { get; }
    }
}
