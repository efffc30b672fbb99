namespace NORLAVEX.Battle.Accessories.Behaviours
{
    /// <summary>
    /// A thrown grenade; the explosion particle is attached each time it is taken from the pool.
    /// </summary>
    public interface IGrenadeBehaviour : IAccessoryBehaviour
    {
        void ApplyParticle(ExplosiveParticle particle);
    }
}
