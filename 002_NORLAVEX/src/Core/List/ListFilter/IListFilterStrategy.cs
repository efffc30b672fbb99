/*
 * Contravariant filter that reports whether a value is available.
 */
namespace NORLAVEX.Core.List.ListFilter
{
    public interface IListFilterStrategy<in T>
    {
        bool Available(T value);
    }
}
