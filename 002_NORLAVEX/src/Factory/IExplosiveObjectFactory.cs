using NORLAVEX.Battle.ExplosiveObject;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Factory for producing explosive object components
    /// </summary>
    public interface IExplosiveObjectFactory
    {
        /// <summary>
        /// Produces explosive object by its design id
        /// </summary>
        /// <param name="designId">unique for weapon design</param>
        /// <returns>explosive object component</returns>
        IExplosiveObjectController Create(int designId);

        /// <summary>
        /// Returns object from pool to recycle explosion
        /// </summary>
        ExplosiveParticle GetExplosiveParticle();
    }
}
