/*
 * Sync message naming a box by its runtime id.
 */
namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class OpenBoxSync : Message, IMessageSync
    {
        public int RuntimeId { get; set; }
    }
}
