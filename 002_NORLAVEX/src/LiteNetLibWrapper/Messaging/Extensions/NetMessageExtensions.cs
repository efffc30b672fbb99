using System;
using Torderia.Messaging;
using Torderia.Messaging.IO;

namespace LiteNetLibWrapper.Messaging.Extensions
{
    /// <summary>
    /// Frames a message as its one-byte MessageId followed by its own serialized fields.
    /// </summary>
    public static class NetMessageExtensions
    {
        /// <summary>
        /// The segment points into the writer's buffer and is valid until the next write.
        /// </summary>
        public static ArraySegment<byte> GetBytes(this TinyNetWriter writer, NetMessage message)
        {
            writer.Reset();
            writer.Write((byte) message.Id);
            message.Serialize(writer);
            return new ArraySegment<byte>(writer.Data, 0, writer.Length);
        }

        /// <summary>
        /// Takes an instance of the message named by the id byte from the pool and reads it.
        /// </summary>
        public static NetMessage GetMessage(this TinyNetReader reader, NetMessagePool pool)
        {
            var message = pool.GetMessage((MessageId) reader.ReadByte());
            message.Deserialize(reader);
            return message;
        }
    }
}
