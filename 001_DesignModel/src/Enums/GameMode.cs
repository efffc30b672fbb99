/*
 * Match modes valued by order: Solo is 0, Squad is 1.
 */
namespace Design.Model.Enums
{
    public enum GameMode
    {
        Solo,
        
        Squad
    }
}
