/*
 * Receives unit views as they enter and leave, with each call paired with a StealthEffect.
 */
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle;
using NORLAVEX.Battle.Unit;
namespace NORLAVEX.Bushes
{
    public interface IBushesManager
    {
		void UnitEnter(IUnitView view, StealthEffect effect);

		void UnitLeave(IUnitView view, StealthEffect effect);
    }
}
