using Design.Model.Unity.Api;

namespace NORLAVEX.Attributes
{
    /// <summary>
    /// A worn outfit and its level, as the attribute builder reads it.
    /// </summary>
    public class OutfitInfo : IOutfit
    {
        public OutfitInfo(int designId, int level)
        {
            DesignId = designId;
            Level = level;
        }

        public int DesignId { get; }

        public int Level { get; }
    }
}
