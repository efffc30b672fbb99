using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Battle.Signals
{
    /// <summary>
    /// Fired when a scene object appears on the map.
    /// </summary>
    public sealed class SpawnSceneObjectSignal : ISignalModel
    {
        public SceneObjectContainer SceneObjectContainer { get; set; }
    }
}
