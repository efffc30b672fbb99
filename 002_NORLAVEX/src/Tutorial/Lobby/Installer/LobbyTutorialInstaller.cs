/*
 * Zenject installer for the lobby tutorial. It declares the show-dialog, hide-dialog and
 * craft-tutorial-complete signals, binds a single shared tutorial view manager, and creates the
 * lobby tutorial manager and its events handler as singletons.
 */
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.UI;
using NORLAVEX.Tutorial.Signals;
using Zenject;

namespace NORLAVEX.Tutorial.Lobby.Installer
{
    public class LobbyTutorialInstaller : Installer<LobbyTutorialInstaller>
    {
        public override void InstallBindings()
        {
            Container.DeclareSignal<ShowDialogSignal>();
            Container.DeclareSignal<HideDialogSignal>();
            Container.DeclareSignal<CompleteCraftTutorialSignal>();
            Container.Bind<ITutorialViewManager>().To<TutorialViewManager>().AsSingle();
            // NonLazy makes the container build these two singletons at install time instead of
            // waiting for the first injection.
            Container.BindInterfacesAndSelfTo<LobbyTutorialManager>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<LobbyTutorialEventsHandler>().AsSingle().NonLazy();
        }
    }
}
