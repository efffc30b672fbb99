using Design.Model.Unity.Api;

namespace NORLAVEX.Attributes
{
    /// <summary>
    /// An owned upgrade and its level, as the attribute builder reads it.
    /// </summary>
    public class UpgradeInfo : IUpgrade
    {
        public UpgradeInfo(int designId, int level)
        {
            DesignId = designId;
            Level = level;
        }

        public int DesignId { get; }

        public int Level { get; }
    }
}
