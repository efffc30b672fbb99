namespace NORLAVEX.Battle.Inventory.Slots
{
    /// <summary>
    /// A slot that holds a single item.
    /// </summary>
    public interface INonStackableSlot<T> : ISlot<T> where T : class
    {
    }
}
