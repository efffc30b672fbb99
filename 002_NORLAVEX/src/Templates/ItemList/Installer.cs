/*
 * Sets up the item list: it declares the two signals and registers the shared model and item
 * service as singletons.
 */
using Zenject;

namespace Templates.ItemList
{
    public class Installer : MonoInstaller<Installer>
    {
        public override void InstallBindings()
        {
            Container.DeclareSignal<RefreshItemsSignal>();
            Container.DeclareSignal<ItemSelectSignal>();

            // NonLazy creates these when the container is built, not on first injection.
            Container.Bind<ItemCollectionModel>().AsSingle().NonLazy();
            // ItemService is reachable only through its interfaces, not its concrete type.
            Container.BindInterfacesTo<ItemService>().AsSingle().NonLazy();
        }
    }
}
