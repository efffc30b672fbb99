using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.Installers;
using Zenject;

namespace NORLAVEX.Battle.Installers
{
    /// <summary>
    /// The Battle scene, loaded beside its map: the view manager, the battle and the client of the
    /// battle server that feeds it.
    /// </summary>
    public class BattleMonoInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            ViewManagerInstaller.Install(Container);
            BattleInstaller.Install(Container);
            Container.BindInterfacesTo<OnlineClient>().AsSingle();
        }
    }
}
