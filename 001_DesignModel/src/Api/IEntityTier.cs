/*
 * Contract exposing an entity's tier as a single integer value.
 */
namespace Design.Model.Api
{
    public interface IEntityTier
    {
        int ValueTier { get; }
    }
}
