/*
 * Checks the message protocol by reflection: every concrete NetMessage is filled with distinct
 * values, written, read back into a new instance, compared as a text dump, then cleared back to
 * its fresh state. Value and Fill share the counter _n so no two filled values repeat, and Dump
 * turns any object graph into comparable text. Two further tests pin the byte layout of ints and
 * strings and the exceptions thrown on bad or cut input.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Torderia.Messaging;
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol;
using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Simple;
using Xunit;

namespace Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Bumped by each generated value; xUnit builds a new test class instance per test, so it
        /// starts at zero in each.
        /// </summary>
        private int _n;

        // Sets every public settable property to a distinct value and fills NetObjects and
        // collections (two items each), nesting boxes three deep.
        private void Fill(object target, int depth)
        {
            foreach (var p in target.GetType().GetProperties())
            {
                var t = p.PropertyType;
                if (p.GetSetMethod() != null)
                    p.SetValue(target, Value(t));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(NetCollection<>))
                {
                    var getOrCreate = typeof(INetCollectionExtender<>).MakeGenericType(t.GetGenericArguments()).GetMethod("GetOrCreate");
                    // Items 0 and 1 are created through GetOrCreate and filled one level deeper;
                    // at depth 3 the loop body does not run, so collections that deep stay empty.
                    for (var i = 0; depth < 3 && i < 2; i++)
                        Fill(getOrCreate.Invoke(p.GetValue(target), new object[] { i }), depth + 1);
                }
                else if (typeof(NetObject).IsAssignableFrom(t))
                    Fill(p.GetValue(target), depth);
                else if (p.GetValue(target) is System.Collections.Generic.List<int> list)
                    list.AddRange(new[] { ++_n, -++_n });
            }
        }

        private object Value(Type t)
        {
            var n = ++_n;
            // n % 250 + 1 keeps the enum value between 1 and 250, never 0; for n = 3 an enum gets
            // 4, an int gets -3003 and a float 3.25.
            if (t.IsEnum) return Enum.ToObject(t, n % 250 + 1);
            if (t == typeof(int)) return -n * 1001;
            if (t == typeof(float)) return n + 0.25f;
            if (t == typeof(bool)) return true;
            if (t == typeof(string)) return "név " + n;
            if (t == typeof(TimeSpan)) return TimeSpan.FromTicks(n * 10000001L);
            if (t == typeof(DateTime)) return new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc).AddTicks(n);
            if (t == typeof(Vector2)) return new Vector2(n, -n - 0.5f);
            if (t == typeof(Transform)) return new Transform(new Vector2(n, n + 1), n + 2);
            if (t == typeof(Area)) return new Area(new Vector2(n, n + 1), n + 2);
            throw new NotSupportedException(t.Name);
        }

        // Every public value, recursively, as text.
        private static string Dump(object o)
        {
            if (o == null) return "null";
            var t = o.GetType();
            if (t.IsPrimitive || t.IsEnum || o is string || o is TimeSpan) return o.ToString();
            // Ticks and Kind are both written, so a date that loses its UTC kind on the wire fails
            // the comparison.
            if (o is DateTime d) return d.Ticks + d.Kind.ToString();
            // Strings were taken above, so only real collections reach here and are dumped item by
            // item.
            if (o is IEnumerable e) return "[" + string.Join(",", e.Cast<object>().Select(Dump)) + "]";
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            return "{" + string.Join(",", t.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => p.Name + "=" + Dump(p.GetValue(o)))
                .Concat(t.GetFields(flags).Select(f => f.Name + "=" + Dump(f.GetValue(o))))) + "}";
        }

        private static byte[] Write(NetMessage message)
        {
            var writer = new TinyNetWriter();
            writer.Write((byte)7); // bytes ahead of the message, as in a network packet
            message.Serialize(writer);
            // Only the written bytes are returned, since Data can be longer than Length.
            return writer.Data.Take(writer.Length).ToArray();
        }

        private static T Read<T>(T message, byte[] bytes, int count) where T : NetMessage
        {
            var reader = new TinyNetReader();
            // Skips the leading byte added by Write; count includes it, so count - 1 message bytes
            // are read.
            reader.SetBytes(bytes, 1, count - 1);
            message.Deserialize(reader);
            return message;
        }

        [Fact]
        public void EveryMessageRoundTripsAndClears()
        {
            var types = typeof(NetMessage).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(NetMessage)) && !t.IsAbstract).ToList();
            // Pins the number of distinct message ids across all concrete subclasses at 53.
            Assert.Equal(53, types.Select(t => ((NetMessage)Activator.CreateInstance(t)).Id).Distinct().Count());

            foreach (var type in types)
            {
                var message = (NetMessage)Activator.CreateInstance(type);
                var fresh = Dump(Activator.CreateInstance(type));
                Fill(message, 0);
                var bytes = Write(message);
                var copy = Read((NetMessage)Activator.CreateInstance(type), bytes, bytes.Length);

                // The filled message must differ from a fresh one, so a message the filler could
                // not reach fails here instead of passing trivially.
                Assert.NotEqual(fresh, Dump(message));
                Assert.Equal(Dump(message), Dump(copy));
                if (copy is BattleRestoreSync restore) // the filler reached the nested boxes
                    Assert.Equal(2, restore.Objects.Boxes[1].Boxes[1].Weapons.Length);
                copy.Clear();
                // Clear must return every value, nested ones included, to the state of a newly
                // built message.
                Assert.Equal(fresh, Dump(copy));
            }
        }

        [Fact]
        public void WireFormatIsLittleEndianWithUtf8AndNullStrings()
        {
            var writer = new TinyNetWriter();
            writer.Write(0x01020304);
            writer.Write("é");
            writer.Write((string)null);
            writer.Write("");
            // The int comes out low byte first; each string is an int length then UTF-8 bytes: é
            // is 2 bytes, C3 A9, null is length -1 as four 255 bytes, and the empty string is
            // length 0.
            Assert.Equal(new byte[] { 4, 3, 2, 1, 2, 0, 0, 0, 0xC3, 0xA9, 255, 255, 255, 255, 0, 0, 0, 0 }, writer.Data.Take(writer.Length));

            var reader = new TinyNetReader();
            reader.SetBytes(writer.Data, 4, writer.Length - 4);
            Assert.Equal("é", reader.ReadString());
            Assert.Null(reader.ReadString());
            Assert.Equal("", reader.ReadString());
        }

        [Fact]
        public void BadInputThrows()
        {
            var writer = new TinyNetWriter();
            writer.Write(-1);
            writer.Write(-2);
            var reader = new TinyNetReader();
            reader.SetBytes(writer.Data, 0, writer.Length);
            // Both reads share one reader, so the string read continues where the collection read
            // stopped.
            Assert.Throws<IndexOutOfRangeException>(() => new NetCollection<Ammo>().Deserialize(reader));
            Assert.Throws<InvalidDataException>(() => reader.ReadString());
            Assert.Throws<IndexOutOfRangeException>(() => ((INetCollectionExtender<Ammo>)new NetCollection<Ammo>()).GetOrCreate(1));

            var message = new PlayerKilledSync();
            Fill(message, 0);
            var bytes = Write(message);
            // Every prefix of the message bytes must end in EndOfStreamException; count 1 keeps
            // only the leading byte, so no message byte at all.
            for (var count = 1; count < bytes.Length; count++)
                Assert.Throws<EndOfStreamException>(() => Read(new PlayerKilledSync(), bytes, count));
        }
    }
}
