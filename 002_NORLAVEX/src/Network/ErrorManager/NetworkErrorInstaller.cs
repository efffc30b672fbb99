using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Network.ErrorManager
{
   public class NetworkErrorInstaller : Installer<NetworkErrorInstaller>
   {
      /// <summary>
      /// NonLazy makes the error manager subscribe at install time rather than on first request.
      /// </summary>
      public override void InstallBindings()
      {
         // Fired by the no-internet popup the manager opens.
         Container.DeclareSignal<NoInternetSignal>();
         Container.BindInterfacesAndSelfTo<NetworkErrorManager>().AsSingle().NonLazy();
      }
   }
}
