/*
 * Nine dialog anchor positions form a three by three grid, with rows from upper to lower and
 * columns from left to right.
 */
namespace NORLAVEX.Tutorial.Battle.UI.Dialog
{
    public enum TutorialDialogPosition
    {
        UpperLeft,
        UpperCenter,
        UpperRight,

        MiddleLeft,
        MiddleCenter,
        MiddleRight,

        LowerLeft,
        LowerCenter,
        LowerRight,
    }
}
