/*
 * Design data entity identified by a read-only int Id.
 */
namespace NORLAVEX.DesignModel
{
    public interface IDesignEntity
    {
        int Id { get; }
    }
}
