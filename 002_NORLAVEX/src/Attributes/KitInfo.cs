using Design.Model.Unity.Api;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Attributes
{
    /// <summary>
    /// The kit in effect on a unit: its design and whether it is a medical or a steam kit.
    /// </summary>
    public class KitInfo : IKit
    {
        public KitInfo(int designId, KitType type)
        {
            DesignId = designId;
            Type = type;
        }

        public int DesignId { get; }

        public KitType Type { get; }
    }
}
