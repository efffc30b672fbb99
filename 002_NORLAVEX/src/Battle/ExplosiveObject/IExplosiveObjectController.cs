using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Targets;

namespace NORLAVEX.Battle.ExplosiveObject
{
    /// <summary>
    /// An explosive interactive object (a gas barrel): a destroyable that units can target.
    /// </summary>
    public interface IExplosiveObjectController : IDestroyableController
    {
        ITargetSelectable Target { get; }
    }
}
