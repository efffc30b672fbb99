/*
 * Two path finder choices for AI, valued by order: Astar 0, Jpoint 1.
 */
namespace Design.Model.Enums
{
    public enum AiPathFinderType
    {
        Astar,
        Jpoint
    }
}
