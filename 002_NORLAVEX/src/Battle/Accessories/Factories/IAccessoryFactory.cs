using NORLAVEX.Aim;
using NORLAVEX.Battle.Accessories.Behaviours;
using NORLAVEX.Battle.Accessories.Config;
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Accessories.Factories
{
    /// <summary>
    /// Makes accessory managers and hands out the pooled grenades, circles and explosions.
    /// </summary>
    public interface IAccessoryFactory
    {
        IAccessoryManager CreateAccessoryManager(IUnitController unitController, bool isPlayerControlled);

        GrenadeBehaviourConfig GetGranadeConfig();

        /// <summary>
        /// Null for AccessoryType.None or an asset with no pool.
        /// </summary>
        IAccessoryBehaviour GetAccessoryBehaviour(AccessoryType type, string assetName);

        GrenadeCircle GetGrenadeCircle();

        ExplosiveParticle GetExplosiveParticle();
    }
}
