/*
 * Writes and reads the battle state as one flat sequence, so OnDeserialize must read the fields in
 * exactly the order OnSerialize writes them. The three collections are created once and refilled
 * in place on deserialize and emptied by OnClear, so the message object can be reused.
 */
using System;
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto;

namespace Torderia.Messaging.Protocol.Base
{
    /// <summary>
    /// The whole battle state sent on joining (await) or rejoining (restore): time left, tokens,
    /// players, scene objects and interactive objects, in that order.
    /// </summary>
    public abstract class BattleStateSync : NetMessage
    {
        public TimeSpan TimeLeft { get; set; }
        public int Tokens { get; set; }
        /// <summary>
        /// Get-only collections are never replaced, only cleared and refilled, so references to
        /// them stay valid.
        /// </summary>
        public NetCollection<Player> Players { get; } = new NetCollection<Player>();
        public SceneObjects Objects { get; } = new SceneObjects();
        public NetCollection<InteractiveObject> InteractiveObjects { get; } = new NetCollection<InteractiveObject>();

        protected override void OnSerialize(TinyNetWriter writer)
        {
            // The time goes first as ticks, then tokens, matching the reads below.
            writer.Write(TimeLeft);
            writer.Write(Tokens);
            Players.Serialize(writer);
            Objects.Serialize(writer);
            InteractiveObjects.Serialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            TimeLeft = reader.ReadTimeSpan();
            Tokens = reader.ReadInt();
            Players.Deserialize(reader);
            Objects.Deserialize(reader);
            InteractiveObjects.Deserialize(reader);
        }

        protected override void OnClear()
        {
            // Every field returns to its empty value, so a reused message carries nothing from the
            // previous one.
            TimeLeft = TimeSpan.Zero;
            Tokens = 0;
            Players.Clear();
            Objects.Clear();
            InteractiveObjects.Clear();
        }
    }
}
