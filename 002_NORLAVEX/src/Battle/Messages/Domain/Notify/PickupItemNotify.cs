/*
 * Notify message describing a pickup: the source container, the picked runtime ids, the pickup
 * type and a runtime id to swap. The id list is created once and is emptied in place on clear
 * rather than replaced. The integer ids are reset to -1.
 */
using System.Collections.Generic;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.Messages.Domain.Notify
{
    public class PickupItemNotify : Message, IMessageNotify
    {
        public PickupItemNotify()
        {
            RuntimeIds = new List<int>();
        }

        public int ContainerId { get; set; }
        public List<int> RuntimeIds { get; }
        public PickupType RuntimeType { get; set; }
        public int SwapRuntimeId { get; set; }

        public override void Clear()
        {
            base.Clear();

            ContainerId = -1;
            RuntimeIds.Clear();
            RuntimeType = default;
            SwapRuntimeId = -1;
        }
    }
}
