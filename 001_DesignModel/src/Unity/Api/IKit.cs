/*
 * Kit view exposing only a DesignId integer.
 */
namespace Design.Model.Unity.Api
{
    public interface IKit
    {
        int DesignId { get; }
    }
}
