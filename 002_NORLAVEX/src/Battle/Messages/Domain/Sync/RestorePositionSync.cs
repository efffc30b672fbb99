/*
 * Sync message with a position and a time; this Time hides the Time declared on Message.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class RestorePositionSync : Message, IMessageSync
    {
        public Vector3 Position { get; set; }

        public float Time { get; set; }
    }
}
