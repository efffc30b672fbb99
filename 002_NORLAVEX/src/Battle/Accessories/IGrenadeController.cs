namespace NORLAVEX.Battle.Accessories
{
    /// <summary>
    /// The accessory controller for grenades.
    /// </summary>
    public interface IGrenadeController : IAccessoryController
    {
    }
}
