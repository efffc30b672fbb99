/*
 * Reads forward through a caller's array from SetBytes until the end of the given slice. Every
 * read goes through Take, which checks the bytes left, returns the slice and moves the position
 * past it. Composite reads are built from smaller ones in a fixed order, so the stream must match
 * the writer's layout exactly. Calling SetBytes again points the same reader at new data.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.IO
{
    /// <summary>
    /// Reads what TinyNetWriter wrote, in the same format, from the slice given to SetBytes; a read
    /// past the end of the slice throws EndOfStreamException.
    /// </summary>
    public class TinyNetReader
    {
        /// <summary>
        /// Starts empty, so a read before SetBytes throws EndOfStreamException: with position and
        /// end both 0, no bytes are left.
        /// </summary>
        private byte[] _data = new byte[0];
        private int _position;
        private int _end;

        public void SetBytes(byte[] source, int offset, int count)
        {
            _data = source;
            _position = offset;
            // The end is exclusive: offset 10 and count 20 allow bytes 10 to 29.
            _end = offset + count;
        }

        private ReadOnlySpan<byte> Take(int count)
        {
            // The position moves only when the bytes are there, so a failed read leaves it where
            // it was.
            if (_end - _position < count)
            {
                throw new EndOfStreamException($"Need {count} bytes, {_end - _position} left");
            }

            var span = new ReadOnlySpan<byte>(_data, _position, count);
            _position += count;
            return span;
        }

        public int ReadInt()
        {
            return BinaryPrimitives.ReadInt32LittleEndian(Take(4));
        }

        private long ReadLong()
        {
            return BinaryPrimitives.ReadInt64LittleEndian(Take(8));
        }

        public float ReadFloat()
        {
            return BinaryPrimitives.ReadSingleLittleEndian(Take(4));
        }

        public bool ReadBool()
        {
            return ReadByte() != 0;
        }

        public byte ReadByte()
        {
            return Take(1)[0];
        }

        public string ReadString()
        {
            var count = ReadInt();
            // A length of -1 stands for a null string, as the writer encodes it.
            if (count == -1)
            {
                return null;
            }

            // Any other negative length cannot come from the writer.
            if (count < 0)
            {
                throw new InvalidDataException($"Bad string length {count}");
            }

            // The length counts UTF-8 bytes, not characters: a length of 3 takes the next 3 bytes.
            return Encoding.UTF8.GetString(Take(count));
        }

        public TimeSpan ReadTimeSpan()
        {
            return new TimeSpan(ReadLong());
        }

        public DateTime ReadDateTime()
        {
            // The binary form keeps the DateTime's Kind alongside its ticks.
            return DateTime.FromBinary(ReadLong());
        }

        public Vector2 ReadVector2()
        {
            // X comes before Y in the stream, 8 bytes in all.
            var x = ReadFloat();
            return new Vector2(x, ReadFloat());
        }

        public Transform ReadTransform()
        {
            var position = ReadVector2();
            // Rotation follows the position: 12 bytes per transform.
            return new Transform(position, ReadFloat());
        }

        public Area ReadArea()
        {
            var center = ReadVector2();
            // Radius follows the center, also 12 bytes.
            return new Area(center, ReadFloat());
        }
    }
}
