/*
 * Booster view exposing a design id and an integer quality.
 */
namespace Design.Model.Unity.Api
{
    public interface IBooster
    {
        int DesignId { get; }
        
        int Quality { get; }
    }
}
