using System.Collections.Generic;
using Design.Model.Entity;
using Design.Model.Enums;

namespace NORLAVEX.Lobby.Screens.Character.Outfit
{
    /// <summary>
    /// An outfit the player owns, at its level, with its design data; Dress tells whether it is worn.
    /// </summary>
    public class OutfitItemModel
    {
        public OutfitItemModel(int id, int level, bool dress, OutfitCategory category, string designName, string designNotes,
            string assetName, List<UpgradeInfluence> upgradeInfluences)
        {
            Id = id;
            Level = level;
            Dress = dress;
            Category = category;
            DesignName = designName;
            DesignNotes = designNotes;
            AssetName = assetName;
            UpgradeInfluences = upgradeInfluences;
        }

        public int Id { get; }

        public int Level { get; }

        public bool Dress { get; set; }

        public OutfitCategory Category { get; }

        public string DesignName { get; }

        public string DesignNotes { get; }

        public string AssetName { get; }

        /// <summary>
        /// Null when the level is missing from the design.
        /// </summary>
        public List<UpgradeInfluence> UpgradeInfluences { get; }
    }
}
