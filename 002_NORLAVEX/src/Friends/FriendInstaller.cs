using Zenject;

namespace NORLAVEX.Friends
{
    /// <summary>
    /// The friends feature of the lobby. Its button is hidden in the lobby, so nothing on the way
    /// to the lobby screen needs it yet; the friend list, service and pools are bound here with
    /// the friends job.
    /// </summary>
    public class FriendInstaller : Installer<FriendInstaller>
    {
        public override void InstallBindings()
        {
        }
    }
}
