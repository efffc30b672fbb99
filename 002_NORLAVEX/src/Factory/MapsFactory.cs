/*
 * Clones the map prefab at "Prefabs/Maps/" plus the map name through the Zenject container, so its
 * components receive injection.
 */
using NORLAVEX.Lobby.Room;

namespace NORLAVEX.Factory
{
    public class MapsFactory : BaseFactory
    {
        private const string MapsPath = "Prefabs/Maps/";
        [Zenject.Inject] private readonly Zenject.DiContainer _container;

        public MapView CreateMap(string mapName)
        {
            return _container.InstantiatePrefabResourceForComponent<MapView>(MapsPath + mapName);
        }
    }
}
