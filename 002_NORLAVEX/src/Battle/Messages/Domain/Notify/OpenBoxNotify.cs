/*
 * Notify message carrying a runtime id, with no Clear override of its own.
 */
namespace NORLAVEX.Battle.Messages.Domain.Notify
{
	public class OpenBoxNotify : Message, IMessageNotify
	{
		public int RuntimeId { get; set; }
	}
}
