namespace NORLAVEX.Battle.Accessories.Config
{
    /// <summary>
    /// Parameters a behaviour plays an accessory with; Reinitialize clears them for reuse.
    /// </summary>
    public interface IAccessoryBehaviourConfig
    {
        void Reinitialize();
    }
}
