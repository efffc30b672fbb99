/*
 * Booster record with a design id and quality, exposed through IBooster.
 */
using UnityEngine;

namespace NORLAVEX.Network.Domain
{
   public class Booster : GameObject, Design.Model.Unity.Api.IBooster
   {
        public int DesignId { get; set; }
        public int Quality { get; set; }
   }
}
