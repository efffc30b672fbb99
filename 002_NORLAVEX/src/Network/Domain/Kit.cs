/*
 * Kit record: a positioned GameObject carrying a KitType and design id.
 */
using Torderia.Messaging.Protocol.Dto.Enums;
using UnityEngine;

namespace NORLAVEX.Network.Domain
{
   public class Kit : GameObject
   {
      public KitType Type { get; set; }
      public int DesignId { get; set; }
   }
}
