using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Data;
using NORLAVEX.Core.ZenjectUi.Factory;
using NORLAVEX.Core.ZenjectUi.Signals;
using Zenject;

namespace NORLAVEX.Installers
{
    /// <summary>
    /// The scene's view manager: its signals, the facade that fires them, the factory and mapping
    /// that build views, and the scene's ViewManager component with its seven layers.
    /// </summary>
    public class ViewManagerInstaller : Installer<ViewManagerInstaller>
    {
        public override void InstallBindings()
        {
            Container.DeclareSignal<OpenViewSignal>();
            Container.DeclareSignal<SetViewSignal>();
            Container.DeclareSignal<CloseViewSignal>();
            Container.DeclareSignal<CloseViewByLayerSignal>();
            Container.DeclareSignal<CloseAllViewsSignal>();
            Container.DeclareSignal<CloseAllViewsByLayerSignal>();
            Container.DeclareSignal<CloseViewCompleteSignal>();

            Container.Bind<ViewFacade>().AsSingle();
            Container.Bind<ViewFactory>().AsSingle();
            Container.Bind<IViewsMapping>().To<ViewsMapping>().AsSingle();
            // The component sits in the scene; binding it as IInitializable lets Zenject call
            // Initialize, which subscribes it to the signals above.
            Container.BindInterfacesAndSelfTo<ViewManager>().FromComponentInHierarchy().AsSingle();
        }
    }
}
