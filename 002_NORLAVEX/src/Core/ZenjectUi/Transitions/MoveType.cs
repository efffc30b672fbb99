/*
 * Transition phase, either Show or Hide, with Show as the default.
 */
namespace NORLAVEX.Core.ZenjectUi.Transitions
{
    public enum MoveType
    {
        Show,
        Hide
    }
}
