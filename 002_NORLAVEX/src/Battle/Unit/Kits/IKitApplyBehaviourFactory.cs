using Torderia.Messaging.Protocol.Dto;

namespace NORLAVEX.Battle.Unit.Kits
{
    /// <summary>
    /// Makes the kit behaviour of a unit, already initialized, with the kit it had active (or null).
    /// </summary>
    public interface IKitApplyBehaviourFactory
    {
        IKitApplyBehaviour Create(IUnitController unitController, int playerId, ActiveKit activeKit);
    }
}
