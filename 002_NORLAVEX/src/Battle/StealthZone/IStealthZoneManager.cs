using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.StealthZone
{
    /// <summary>
    /// Applies a zone's stealth effect to units entering it and removes it when they leave.
    /// </summary>
    public interface IStealthZoneManager
    {
        void UnitEnter(IUnitView view, StealthEffect effect);

        void UnitLeave(IUnitView view, StealthEffect effect);
    }
}
