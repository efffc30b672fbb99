/*
 * Two step kinds by order: GameTime is 0, Global is 1.
 */
namespace Design.Model.Enums
{
    public enum RateUsStepType
    {
        GameTime,
        
        Global
    }
}
