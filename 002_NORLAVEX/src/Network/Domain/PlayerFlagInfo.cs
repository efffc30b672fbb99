/*
 * Pairs a long client id with that client's collected-flag count.
 */
using UnityEngine;

namespace NORLAVEX.Network.Domain
{
   public sealed class PlayerFlagInfo
   {
      public long ClientId { get; set; }
      public int FlagsCollected { get; set; }
   }
}
