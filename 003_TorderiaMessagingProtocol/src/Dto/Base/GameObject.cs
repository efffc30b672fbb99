using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Simple;

namespace Torderia.Messaging.Protocol.Dto.Base
{
    /// <summary>
    /// An object that exists in the battle scene: its runtime id and place. Subclasses write their
    /// own fields first and these last.
    /// </summary>
    public abstract class GameObject : NetObject
    {
        public int RuntimeId { get; set; }
        public Transform Transform { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(RuntimeId);
            writer.Write(Transform);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            RuntimeId = reader.ReadInt();
            Transform = reader.ReadTransform();
        }

        protected override void OnClear()
        {
            RuntimeId = 0;
            Transform = Transform.Zero;
        }
    }
}
