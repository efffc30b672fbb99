/*
 * Defines the bases the message classes build on. NetMessage writes a float timestamp and then
 * calls the subclass hook, and it reads in the same order. NetObject has the same three entry
 * points without a timestamp. CollectionSerializer writes int lists and dictionaries as a count,
 * then the values.
 */
using System;
using System.Collections.Generic;
using Torderia.Messaging.IO;

namespace Torderia.Messaging
{
	public static class CollectionSerializer
	{
		public static void Serialize(this List<int> list, TinyNetWriter writer)
		{
			writer.Write(list.Count);
			foreach (var value in list)
				writer.Write(value);
		}

		public static void Serialize(this Dictionary<int, int> dictionary, TinyNetWriter writer)
		{
			writer.Write(dictionary.Count);
			foreach (var pair in dictionary)
			{
				writer.Write(pair.Key);
				writer.Write(pair.Value);
			}
		}

		/// <summary>
		/// Appends without clearing first; a count of 0 or less adds nothing.
		/// </summary>
		public static void Deserialize(this List<int> list, TinyNetReader reader)
		{
			var count = reader.ReadInt();
			for (var i = 0; i < count; i++)
				list.Add(reader.ReadInt());
		}

		/// <summary>
		/// Dictionary.Add throws on a repeated key, so a payload with duplicate keys fails partway
		/// through.
		/// </summary>
		public static void Deserialize(this Dictionary<int, int> dictionary, TinyNetReader reader)
		{
			var count = reader.ReadInt();
			for (var i = 0; i < count; i++)
				dictionary.Add(reader.ReadInt(), reader.ReadInt());
		}
	}

	public abstract class NetMessage
	{
		/// <summary>
		/// Serialize does not write Id.
		/// </summary>
		public abstract MessageId Id { get; }
		public float Timestamp { get; set; }

		protected abstract void OnSerialize(TinyNetWriter writer);
		protected abstract void OnDeserialize(TinyNetReader reader);
		protected abstract void OnClear();

		public void Serialize(TinyNetWriter writer)
		{
			writer.Write(Timestamp);
			OnSerialize(writer);
		}

		public void Deserialize(TinyNetReader reader)
		{
			Timestamp = reader.ReadFloat();
			OnDeserialize(reader);
		}

		public void Clear()
		{
			Timestamp = 0;
			OnClear();
		}
	}

	public abstract class NetObject
	{
		protected abstract void OnSerialize(TinyNetWriter writer);
		protected abstract void OnDeserialize(TinyNetReader reader);
		protected abstract void OnClear();

		public void Serialize(TinyNetWriter writer)
		{
			OnSerialize(writer);
		}

		public void Deserialize(TinyNetReader reader)
		{
			OnDeserialize(reader);
		}

		public void Clear()
		{
			OnClear();
		}
	}
}
