/*
 * Sync message that refers to one detected scene object container; Clear drops the reference.
 */
using NORLAVEX.Battle.SceneObjects;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class DetectedSceneObjectSync : Message, IMessageSync
    {
        public SceneObjectContainer SceneObject { get; set; }

        public override void Clear()
        {
            base.Clear();
            SceneObject = null;
        }
    }
}
