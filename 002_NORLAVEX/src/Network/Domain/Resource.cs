/*
 * Resource record: a positioned GameObject carrying a ResourceType and design id.
 */
using Torderia.Messaging.Protocol.Dto.Enums;
using UnityEngine;

namespace NORLAVEX.Network.Domain
{
   public class Resource : GameObject
   {
      public ResourceType Type { get; set; }
      public int DesignId { get; set; }
   }
}
