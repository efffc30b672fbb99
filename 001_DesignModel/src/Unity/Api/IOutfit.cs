/*
 * Outfit view holding two integers, a DesignId and a Level.
 */
namespace Design.Model.Unity.Api
{
    public interface IOutfit
    {
        int DesignId { get; }

        int Level { get; }
    }
}
