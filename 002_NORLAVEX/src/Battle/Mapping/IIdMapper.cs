namespace NORLAVEX.Battle.Mapping
{
    /// <summary>
    /// Looks items up by their runtime id and ids up by their item.
    /// </summary>
    public interface IIdMapper<T> where T : class
    {
        int GetId(T item);

        T GetItem(int id);
    }
}
