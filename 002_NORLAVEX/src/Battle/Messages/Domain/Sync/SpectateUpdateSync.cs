/*
 * Sync message with an int-to-int spectators map, created once and emptied in place on clear.
 */
using System.Collections.Generic;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
	public class SpectateUpdateSync : Message, IMessageSync
	{
		public SpectateUpdateSync() 
		{
			Spectators = new Dictionary<int, int>();
		}
		
		public Dictionary<int, int> Spectators { get; }
		
		public override void Clear()
		{
			base.Clear();
			
			Spectators.Clear();
		}
	}
}
