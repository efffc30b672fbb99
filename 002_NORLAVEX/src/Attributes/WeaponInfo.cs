using Design.Model.Unity.Api;

namespace NORLAVEX.Attributes
{
    /// <summary>
    /// The weapon design whose modifiers the attribute builder applies.
    /// </summary>
    public class WeaponInfo : IWeapon
    {
        public WeaponInfo(int designId)
        {
            DesignId = designId;
        }

        public int DesignId { get; }
    }
}
