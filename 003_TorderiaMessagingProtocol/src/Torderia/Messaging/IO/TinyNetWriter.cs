using System;
using System.Buffers.Binary;
using System.Text;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.IO
{
    /// <summary>
    /// Appends values little-endian to a growing buffer; Data holds the bytes written so far, the
    /// first Length of them. Wire format: int/float 4 bytes, bool/byte 1 byte, string = int byte
    /// count (-1 for null) then UTF-8 bytes, TimeSpan = ticks (long), DateTime = ToBinary (long:
    /// ticks and kind), Vector2 = X, Y; Transform = Position, Rotation; Area = Center, Radius.
    /// </summary>
    public class TinyNetWriter
    {
        public byte[] Data { get; private set; } = new byte[64];
        public int Length { get; private set; }

        public void Reset()
        {
            Length = 0;
        }

        private Span<byte> Take(int count)
        {
            if (Data.Length < Length + count)
            {
                var data = Data;
                Array.Resize(ref data, Math.Max(Data.Length * 2, Length + count));
                Data = data;
            }

            var span = new Span<byte>(Data, Length, count);
            Length += count;
            return span;
        }

        public void Write(int value)
        {
            BinaryPrimitives.WriteInt32LittleEndian(Take(4), value);
        }

        private void Write(long value)
        {
            BinaryPrimitives.WriteInt64LittleEndian(Take(8), value);
        }

        public void Write(float value)
        {
            BinaryPrimitives.WriteSingleLittleEndian(Take(4), value);
        }

        public void Write(bool value)
        {
            Write(value ? (byte)1 : (byte)0);
        }

        public void Write(byte value)
        {
            Take(1)[0] = value;
        }

        public void Write(string value)
        {
            if (value == null)
            {
                Write(-1);
                return;
            }

            var count = Encoding.UTF8.GetByteCount(value);
            Write(count);
            Encoding.UTF8.GetBytes(value, Take(count));
        }

        public void Write(TimeSpan value)
        {
            Write(value.Ticks);
        }

        public void Write(DateTime value)
        {
            Write(value.ToBinary());
        }

        public void Write(Vector2 value)
        {
            Write(value.X);
            Write(value.Y);
        }

        public void Write(Transform value)
        {
            Write(value.Position);
            Write(value.Rotation);
        }

        public void Write(Area value)
        {
            Write(value.Center);
            Write(value.Radius);
        }
    }
}
