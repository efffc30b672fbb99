/*
 * Weapon view exposing only a DesignId, shaped like IKit.
 */
namespace Design.Model.Unity.Api
{
    public interface IWeapon
    {
        int DesignId { get; }
    }
}
