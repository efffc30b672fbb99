using Design.Model.Unity.Attributes;

namespace NORLAVEX.Battle.Unit.Attributes
{
    /// <summary>
    /// One weapon a created player carries: its ids, the rounds in its magazine, its attributes
    /// and whether it is the selected one.
    /// </summary>
    public interface IWeaponInfo
    {
        int RuntimeId { get; }

        int DesignId { get; }

        int ChargedAmmo { get; }

        WeaponAttributes Attributes { get; }

        bool Active { get; }
    }
}
