using NORLAVEX.Controls;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Makes the control strategy of a unit: player input of the given control type, a bot, or
    /// the network for remote players.
    /// </summary>
    public interface IControlFactory
    {
        IControlStrategy Create(int playerId, ControlType controlType);
    }
}
