namespace NORLAVEX.Battle.Inventory.Slots
{
    public class StackableSlot<T> : Slot<T>, IStackableSlot<T>
        where T : class
    {
        /// <summary>
        /// Capacity is the stack limit.
        /// </summary>
        public StackableSlot(int stackLimit) : base(stackLimit)
        {
        }
    }
}
