/*
 * Two leg states, Idle and Run, that are passed to ILegStrategy.SetState.
 */
namespace NORLAVEX.Battle.Unit.ControlHandler.Strategies
{
    public enum LegState
    {
        Idle,
        Run
    }
}
