/*
 * Weapon record: a positioned GameObject with a design id and charged-ammo count.
 */
using UnityEngine;

namespace NORLAVEX.Network.Domain
{
   public class Weapon : GameObject
   {
      public int DesignId { get; set; }
      public int ChargedAmmo { get; set; }
   }
}
