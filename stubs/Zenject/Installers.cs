// Stand-in for Zenject (Extenject DI framework): installers. Installer<T>.Install builds the installer through
// the container (so it is injected, and WhenInjectedInto<TInstaller> bindings reach it) and runs it;
// a MonoInstaller is injected by its SceneContext before its InstallBindings runs.
using UnityEngine;

namespace Zenject
{
    public abstract class InstallerBase
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container
        {
            get { return _container; }
        }

        public abstract void InstallBindings();
    }

    public abstract class Installer<TDerived> : InstallerBase where TDerived : Installer<TDerived>
    {
        public static void Install(DiContainer container)
        {
            container.Instantiate<TDerived>().InstallBindings();
        }
    }

    public class MonoInstaller : MonoBehaviour
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container
        {
            get { return _container; }
        }

        public virtual void InstallBindings()
        {
        }
    }

    public class MonoInstaller<TDerived> : MonoInstaller where TDerived : MonoInstaller<TDerived>
    {
    }
}
