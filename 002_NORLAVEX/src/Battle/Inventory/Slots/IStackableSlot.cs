namespace NORLAVEX.Battle.Inventory.Slots
{
    /// <summary>
    /// A slot that stacks items up to its stack limit.
    /// </summary>
    public interface IStackableSlot<T> : ISlot<T> where T : class
    {
    }
}
