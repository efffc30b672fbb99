/*
 * Immutable record of one resource item, holding its type, runtime and design ids, asset name and
 * rarity; each value is set once by the constructor.
 */
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.Inventory
{
    public class Resource
    {
        public Resource(ResourceType resourceType, int runtimeId, int designId, string assetName, int rarity)
        {
            ResourceType = resourceType;
            RuntimeId = runtimeId;
            DesignId = designId;
            AssetName = assetName;
            Rarity = rarity;
        }

        public ResourceType ResourceType { get; }
        public int RuntimeId { get; }
        public int DesignId { get; }
        public string AssetName { get; }
        public int Rarity { get; }
    }
}
