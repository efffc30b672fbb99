using System;
using System.Collections.Generic;
using System.Linq;
using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Core.ZenjectUi.Data
{
    /// <summary>
    /// Maps every concrete presenter type to its prefab under Resources: "Views/" + the type name,
    /// e.g. LobbyPresenter to "Views/LobbyPresenter".
    /// </summary>
    public class ViewsMapping : IViewsMapping
    {
        private const string ViewsPath = "Views/";

        public Dictionary<Type, string> TypeMapDictionary { get; } = typeof(ViewPresenter).Assembly.GetTypes()
            .Where(type => typeof(ViewPresenter).IsAssignableFrom(type) && !type.IsAbstract && !type.IsGenericTypeDefinition)
            .ToDictionary(type => type, type => ViewsPath + type.Name);

        public string GetViewPrefabPath(Type type)
        {
            string path;
            if (!TypeMapDictionary.TryGetValue(type, out path))
            {
                throw new KeyNotFoundException("No prefab is mapped for view " + type);
            }

            return path;
        }
    }
}
