/*
 * Message base carrying where and when an accessory use ended, plus its runtime id.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain.Base
{
    public class AccessoryUseEnd : Message
    {
        public Vector3 EndPoint { get; set; }
        public float EndTime { get; set; }
        public int RuntimeId { get; set; }
    }
}
