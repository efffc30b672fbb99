/*
 * Declares reactive booster slots and boosters, an Initialized flag, and adding boosters by id,
 * quality and quantity.
 */
using NORLAVEX.Lobby.Profile;
using UniRx;

namespace NORLAVEX.Lobby.Boosters
{
    public interface IBoosterEquipment
    {
        ReactiveProperty<bool> Initialized { get; }
        ReactiveCollection<Slot> Slots { get; }
        ReactiveCollection<Booster> Boosters { get; }

        void AddBooster(int id, int quality, int quantity);
    }
}
