/*
 * Two currencies used by Price, valued by order: Soft 0, Hard 1.
 */
namespace Design.Model.Enums
{
    public enum Currency
    {
        Soft,

        Hard
    }
}
