namespace NORLAVEX.UI.Game
{
    /// <summary>
    /// Look of a floating damage number: the hit kind, each with an enhanced variant.
    /// </summary>
    public enum DamageType
    {
        Standard,
        StandardEnhanced,
        Critical,
        CriticalEnhanced,
        Scratch,
        ScratchEnhanced
    }
}
