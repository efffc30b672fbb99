/*
 * Slot variant whose base is always constructed with the argument 1.
 */
namespace NORLAVEX.Battle.Inventory.Slots
{
    public class NonStackableSlot<T> : Slot<T>, INonStackableSlot<T>
        where T : class
    {
        public NonStackableSlot() : base(1)
        {
        }
    }
}
