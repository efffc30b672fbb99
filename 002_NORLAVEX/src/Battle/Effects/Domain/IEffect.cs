namespace NORLAVEX.Battle.Effects.Domain
{
    /// <summary>
    /// A timed effect on a unit; what Time means is up to the effect's handler.
    /// </summary>
    public interface IEffect
    {
        float Time { get; set; }
    }
}
