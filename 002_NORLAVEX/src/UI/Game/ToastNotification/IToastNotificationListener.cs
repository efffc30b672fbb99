using NORLAVEX.Battle.Unit;

namespace NORLAVEX.UI.Game.ToastNotification
{
    /// <summary>
    /// Turns the events of one unit into toasts once the unit is applied.
    /// </summary>
    public interface IToastNotificationListener
    {
        void ApplyUnitController(IUnitController unitController, int unitId);
    }
}
