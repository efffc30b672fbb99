using NORLAVEX.Battle.Developer;
using NORLAVEX.Battle.Installers;
using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.Battle.Pointers;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Installers;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Signals;
using Zenject;

namespace NORLAVEX.Tutorial.Battle.Installer
{
    /// <summary>
    /// The BattleTutorial scene, loaded beside its map: the view manager, the battle fed by the
    /// offline tutorial client and the server simulation inside it, and the tutorial that runs its
    /// scenarios on that battle.
    /// </summary>
    public class BattleTutorialMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            ViewManagerInstaller.Install(Container);
            BattleInstaller.Install(Container);

            Container.DeclareSignal<StartTutorialSignal>();
            Container.DeclareSignal<SkipBattleTutorialSignal>();
            Container.DeclareSignal<ShowDialogSignal>();
            Container.DeclareSignal<HideDialogSignal>();

            Container.BindInterfacesAndSelfTo<ServerSimulation>().AsSingle();
            Container.BindInterfacesAndSelfTo<TutorialClient>().AsSingle();
            // The client reads the battle's pickup manager by its class.
            Container.Bind<PickupManager>().FromMethod(context => (PickupManager) context.Container.Resolve<IPickupManager>());
            Container.Bind<ShootPointerController>().AsSingle();

            Container.Bind<ITutorialViewManager>().To<TutorialViewManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<BattleTutorialEventsHandler>().AsSingle();
            Container.BindInterfacesAndSelfTo<TutorialManager>().AsSingle();
        }
    }
}
