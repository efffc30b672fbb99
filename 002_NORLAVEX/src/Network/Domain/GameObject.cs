/*
 * Base network record: a runtime id plus position and rotation vectors.
 */
using Design.Model.Unity.Api;
using UnityEngine;

namespace NORLAVEX.Network.Domain
{
   public class GameObject
   {
      public int RuntimeId { get; set; }
      public Vector3 Position { get; set; }
      public Vector3 Rotation { get; set; }
   }
}
