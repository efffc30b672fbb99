namespace NORLAVEX.Battle.Destroyable
{
    /// <summary>
    /// What caused a death; the concrete kinds (player, interactive object) carry the details.
    /// </summary>
    public interface IImpactOfDeath
    {
    }
}
