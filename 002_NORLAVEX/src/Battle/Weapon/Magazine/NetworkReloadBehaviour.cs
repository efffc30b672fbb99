namespace NORLAVEX.Battle.Weapon.Magazine
{
    /// <summary>
    /// Reload of a weapon held by a remote unit: the server decides its magazine, so nothing is
    /// reloaded here.
    /// </summary>
    public class NetworkReloadBehaviour : ReloadBehaviour
    {
        protected override bool CanReload()
        {
            return false;
        }

        protected override void OnBegin()
        {
        }

        protected override void OnUpdate(float deltaTime)
        {
        }
    }
}
