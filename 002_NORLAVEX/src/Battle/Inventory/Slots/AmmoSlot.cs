/*
 * Counts rounds of one ammo design up to a stack limit, exposing the count as a reactive property
 * so observers see every change.
 */
using Design.Model.Entity;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Battle.Inventory.Slots
{
    public class AmmoSlot : IAmmoSlot
    {
        private readonly IReactiveProperty<int> _count;

        public AmmoSlot(Ammo ammo, int stackLimit)
        {
            Ammo = ammo;
            StackLimit = stackLimit;
            _count = new ReactiveProperty<int>();
        }

        public Ammo Ammo { get; }
        public int StackLimit { get; }
        public IReadOnlyReactiveProperty<int> Count => _count;
        public bool IsFull => _count.Value >= StackLimit;

        public void Put(int incomingCount)
        {
            // Clamps to the range 0 to StackLimit: with 25 held and a limit of 30, putting 10
            // gives 30 and drops 5.
            _count.Value = Mathf.Clamp(_count.Value + incomingCount, 0, StackLimit);
        }

        public int Get(int desiredCount)
        {
            // Gives out no more than is held: with 4 held, asking for 10 returns 4 and leaves 0.
            var outgoingCount = Mathf.Min(desiredCount, _count.Value);
            _count.Value -= outgoingCount;
            return outgoingCount;
        }
    }
}
