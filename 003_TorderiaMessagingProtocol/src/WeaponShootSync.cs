/*
 * Extends the WeaponShoot body with a leading player id and a position vector, in this order:
 * player id, target id, position, direction.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
    public class WeaponShootSync : NetMessage
    {
        public override MessageId Id => MessageId.WeaponShootSync;
        public int PlayerId { get; set; }
        public int TargetId { get; set; }
        public Vector2 Position { get; set; }
        public Vector2 Direction { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(TargetId);
            // Two Vector2 values sit back to back, so position and direction must keep this order
            // on both sides or they will silently swap.
            writer.Write(Position);
            writer.Write(Direction);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            PlayerId = reader.ReadInt();
            TargetId = reader.ReadInt();
            Position = reader.ReadVector2();
            Direction = reader.ReadVector2();
        }

        /// <summary>
        /// All four fields return to zero.
        /// </summary>
        protected override void OnClear()
        {
            PlayerId = 0;
            TargetId = 0;
            Position = Vector2.Zero;
            Direction = Vector2.Zero;
        }
    }
}
