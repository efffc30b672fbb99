/*
 * Network-side backpack record: a positioned GameObject with an integer Type.
 */
using Design.Model.Unity.Api;
using UnityEngine;

namespace NORLAVEX.Network.Domain
{
   public class Backpack : GameObject
   {
      public int Type { get; set; }
   }
}
