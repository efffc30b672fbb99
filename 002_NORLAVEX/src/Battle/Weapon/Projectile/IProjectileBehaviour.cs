/*
 * Projectile behaviour that is given a destroyable manager and updated with a delta time.
 */
using NORLAVEX.Battle.Destroyable;

namespace NORLAVEX.Battle.Weapon.Projectile
{
    public interface IProjectileBehaviour
    {
        void ApplyDestroyableManager(IDestroyableManager destroyableManager);

        void UpdateBehaviour(float deltaTime);
    }
}
