/*
 * A message with a target id and a direction vector, sent as an int followed by a Vector2.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol
{
    public class WeaponShoot : NetMessage
    {
        public override MessageId Id => MessageId.WeaponShoot;
        public int TargetId { get; set; }
        public Vector2 Direction { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(TargetId);
            writer.Write(Direction);
        }

        /// <summary>
        /// Reads the id first, then the direction, matching OnSerialize.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            TargetId = reader.ReadInt();
            Direction = reader.ReadVector2();
        }

        /// <summary>
        /// A cleared shot has target zero and a zero direction vector.
        /// </summary>
        protected override void OnClear()
        {
            TargetId = 0;
            Direction = Vector2.Zero;
        }
    }
}
