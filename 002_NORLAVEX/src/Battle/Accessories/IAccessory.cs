namespace NORLAVEX.Battle.Accessories
{
    /// <summary>
    /// An accessory in an inventory: its kind, design id and the runtime id the server knows it by.
    /// </summary>
    public interface IAccessory
    {
        AccessoryType Type { get; }

        int RuntimeId { get; }

        int DesignId { get; }
    }
}
