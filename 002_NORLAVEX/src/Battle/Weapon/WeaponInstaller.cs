/*
 * Zenject installer whose InstallBindings binds nothing.
 */
using Zenject;

namespace NORLAVEX.Battle.Weapon
{
    public class WeaponInstaller : Installer<WeaponInstaller>
    {
        public override void InstallBindings()
        {
        }
    }
}
