namespace NORLAVEX.Battle.Accessories
{
    /// <summary>
    /// A grenade held in an inventory.
    /// </summary>
    public class Grenade : Accessory
    {
        public Grenade(int designId, int runtimeId) : base(designId, runtimeId)
        {
        }

        public override AccessoryType Type => AccessoryType.Grenade;
    }
}
