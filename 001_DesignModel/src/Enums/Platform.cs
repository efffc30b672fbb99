/*
 * Target platforms with explicit values: Android is 0 and Ios is 1.
 */
namespace Design.Model.Enums
{
    public enum Platform
    {
        Android = 0,

        Ios = 1
    }
}
