/*
 * Message naming a spectate target id, which clearing resets to -1.
 */
namespace NORLAVEX.Battle.Messages.Domain.Base
{
	public class SpectatePlayerMessage : Message
	{
		public int TargetId { get; set; }
		
		public override void Clear()
		{
			base.Clear();
			
			TargetId = -1;
		}
	}
}
