namespace NORLAVEX.Battle.Mapping
{
    /// <summary>
    /// Looks values up by key and keys up by value.
    /// </summary>
    public interface IMapper<TKey, TValue>
    {
        TKey GetKey(TValue value);

        TValue GetValue(TKey key);
    }
}
