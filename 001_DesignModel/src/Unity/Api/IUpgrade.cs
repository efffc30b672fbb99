/*
 * Upgrade view holding a DesignId and Level, shaped like IOutfit.
 */
namespace Design.Model.Unity.Api
{
    public interface IUpgrade
    {
        int DesignId { get; }

        int Level { get; }
    }
}
