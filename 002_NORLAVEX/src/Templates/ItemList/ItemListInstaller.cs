/*
 * Registers a Zenject memory pool of ItemPresenter objects, created from a Resources prefab and
 * parented under this object's child named ItemList.
 */
using Zenject;

namespace Templates.ItemList
{
    public class ItemListInstaller : MonoInstaller<ItemListInstaller>
    {
        public override void InstallBindings()
        {
            var parentTransform = transform.Find("ItemList");
            // Ten presenters are created up front. More are built from the prefab when the pool
            // runs out.
            Container
                .BindMemoryPool<ItemPresenter, ItemPresenterPool>()
                .WithInitialSize(10)
                .FromComponentInNewPrefabResource("Templates/ItemList/Item")
                .UnderTransform(parentTransform);
        }

    }
}
