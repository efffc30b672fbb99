/*
 * Pairs a design id with a Booster reference; not itself positioned.
 */
using UnityEngine;

namespace NORLAVEX.Network.Domain
{
   public class BoosterSlot
   {
      public int DesignId { get; set; }
      public Booster Booster { get; set; }
   }
}
