using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Services;
using Zenject;

namespace NORLAVEX.Friends
{
    /// <summary>
    /// The friends feature of the lobby: the friend list, its proxy and service with their pools,
    /// and the poll for invites (the statistics service they read character info through is project-wide).
    /// </summary>
    public class FriendInstaller : Installer<FriendInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<IFriendList>().To<FriendList>().AsSingle();
            Container.Bind<IFriendProxy>().To<FriendProxy>().AsSingle();
            Container.Bind<IFriendService>().To<FriendService>().AsSingle();
            Container.BindMemoryPool<FriendInvite, FriendInvite.Pool>();
            Container.BindMemoryPool<SuggestedFriend, SuggestedFriend.Pool>();
            Container.BindMemoryPool<SuggestedFacebookFriend, SuggestedFacebookFriend.Pool>();
            Container.BindInterfacesTo<InviteStatusChecker>().AsSingle();
        }
    }
}
