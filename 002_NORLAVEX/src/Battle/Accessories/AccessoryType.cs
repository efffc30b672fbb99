namespace NORLAVEX.Battle.Accessories
{
    /// <summary>
    /// Kind of a throwable accessory; None means no accessory.
    /// </summary>
    public enum AccessoryType
    {
        None,
        Grenade
    }
}
