using Design.Model.Unity.Attributes;

namespace NORLAVEX.Battle.Unit.Attributes
{
    /// <summary>
    /// Character attributes of one unit, as built by the attributes calculator or sent with a
    /// created player.
    /// </summary>
    public class UnitAttributes : CharacterAttributes
    {
    }
}
