using UniRx;

namespace NORLAVEX.Battle.Inventory.Slots
{
    /// <summary>
    /// Rounds of one ammo design held between 0 and StackLimit.
    /// </summary>
    public interface IAmmoSlot
    {
        Ammo Ammo { get; }

        int StackLimit { get; }

        IReadOnlyReactiveProperty<int> Count { get; }

        bool IsFull { get; }

        void Put(int incomingCount);

        int Get(int desiredCount);
    }
}
