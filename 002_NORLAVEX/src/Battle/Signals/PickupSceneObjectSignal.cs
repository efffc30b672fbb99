using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Core.Signals;

namespace NORLAVEX.Battle.Signals
{
    /// <summary>
    /// Fired when a scene object is picked up and leaves the map.
    /// </summary>
    public sealed class PickupSceneObjectSignal : ISignalModel
    {
        public SceneObjectContainer SceneObjectContainer { get; set; }
    }
}
