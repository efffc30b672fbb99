using NORLAVEX.Battle.Weapon.Melee.Projectile;
using NORLAVEX.Battle.Weapon.Projectile;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Factory for producing bullet components
    /// </summary>
    public interface IBulletFactory
    {
        /// <summary>
        /// Default bullet behaviour
        /// </summary>
        /// <param name="weaponRuntimeId"> weapon runtime id 
        ///                                use to get static weapon's model </param>
        /// <param name="assetName"> bulletVisual asset name </param>
        /// <returns> DefaultBulletBehaviour component </returns>
        DefaultBulletBehaviour GetDefaultBulletBehaviour(int weaponRuntimeId, string assetName);

        /// <summary>
        /// Explosive bullet behaviour
        /// </summary>
        /// <param name="weaponRuntimeId"> weapon runtime id
        ///                                  use to get weapon model </param>
        /// <param name="assetName"> bulletVisual asset name </param>
        /// <returns> ExplosiveBulletBehaviour component </returns>
        ExplosiveBulletBehaviour GetExplosiveBulletBehaviour(int weaponRuntimeId, string assetName);

        /// <summary>
        /// Axe bullet behaviour
        /// </summary>
        /// <param name="weaponRuntimeId"> weapon runtime id
        ///                                  use to get weapon model </param>
        /// <returns> MeleeBumpBehaviour component </returns>
        MeleeBumpBehaviour GetAxeMeleeBum(int weaponRuntimeId);
    }
}
