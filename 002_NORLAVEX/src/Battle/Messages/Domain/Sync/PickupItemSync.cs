/*
 * Sync message for one player's pickup: the items picked up and the items dropped. Both lists are
 * built once in the constructor and only emptied by Clear, so a pooled instance keeps reusing the
 * same list objects.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.SceneObjects;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class PickupItemSync : Message ,IMessageSync
    {
        public PickupItemSync()
        {
            PickupItems = new List<SceneObjectModel>();
            DroppedItems = new List<SceneObjectModel>();
        }

        public int PlayerId { get; set; }

        public List<SceneObjectModel> PickupItems { get; }

        public List<SceneObjectModel> DroppedItems { get; }

        public override void Clear()
        {
            base.Clear();
            PlayerId = -1;
            PickupItems.Clear();
            DroppedItems.Clear();
        }
    }
}
