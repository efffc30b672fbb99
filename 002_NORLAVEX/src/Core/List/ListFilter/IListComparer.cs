/*
 * Contravariant comparer contract whose Compare returns an int for two items.
 */
using System.Collections.Generic;

namespace NORLAVEX.Core.List.ListFilter
{
    public interface IListComparer<in T>
    {
        int Compare(T first, T second);
    }
}
