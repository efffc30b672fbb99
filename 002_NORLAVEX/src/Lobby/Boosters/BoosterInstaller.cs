/*
 * Binds the booster feature into the container it is installed in: its equip and disrobe signals,
 * proxy, equipment model, services and the pooled list item.
 */
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Screens.Workshop.Boosters;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Services.Stores;
using Zenject;

namespace NORLAVEX.Lobby.Boosters
{
    /// <summary>
    /// The player's boosters: the equipment model, loaded from the server, that rewards add to.
    /// </summary>
    public class BoosterInstaller : Installer<BoosterInstaller>
    {
        public override void InstallBindings()
        {
            Container.DeclareSignal<BoosterEquipSignal>();
            Container.DeclareSignal<BoosterDisrobeSignal>();
            Container.Bind<IBoostersProxy>().To<BoostersProxy>().AsSingle();
            // It is bound only through its interfaces, which include IInitializable, so Zenject
            // calls Initialize and starts the loading.
            Container.BindInterfacesTo<BoosterEquipment>().AsSingle();
            Container.Bind<IBoosterService>().To<BoosterService>().AsSingle();
            Container.Bind<BoosterStoreService>().AsSingle();
            // Each new pooled item is instantiated from this Resources prefab.
            Container.BindMemoryPool<BoosterListItem, BoosterListItem.Pool>().FromComponentInNewPrefabResource("Prefabs/Items/BoosterListItem");
        }
    }
}
