/*
 * AI target choices valued by order, from Any at 0 to None at 3.
 */
namespace Design.Model.Enums
{
    public enum AiTargetType
    {
        Any,
        Bots,
        Players,
        None
    }
}
