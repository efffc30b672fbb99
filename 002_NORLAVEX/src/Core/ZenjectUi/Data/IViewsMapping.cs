/*
 * Maps view types to prefab path strings, both as a dictionary and through a lookup method.
 */
using System.Collections.Generic;
using System;

namespace NORLAVEX.Core.ZenjectUi.Data
{
    public interface IViewsMapping
    {
        Dictionary<Type, string> TypeMapDictionary { get; }

        string GetViewPrefabPath(Type type);
    }
}
