/*
 * Four directions, Left through Bottom, used by UI transitions.
 */
namespace NORLAVEX.Core.ZenjectUi.Transitions
{
    public enum Directions
    {
        Left,
        Right,
        Top,
        Bottom
    }
}
