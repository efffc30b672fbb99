using System;
using System.Linq;
using NORLAVEX.DesignModel;

namespace NORLAVEX.Lobby.Boosters
{
    /// <summary>
    /// Joins the design booster types with the client's body slots by name (Head, Torso, Belt).
    /// </summary>
    public static class BoosterTypeExtensions
    {
        /// <summary>
        /// Unknown when the design name is no client booster type.
        /// </summary>
        public static BoosterType GetBoosterType(this Design.Model.Entity.BoosterType boosterType)
        {
            BoosterType type;
            return boosterType != null && Enum.TryParse(boosterType.DesignName, true, out type) ? type : BoosterType.Unknown;
        }

        /// <summary>
        /// The id of the design booster type for this slot kind, -1 when the design has none.
        /// </summary>
        public static int GetBoosterTypeId(this BoosterType boosterType, IDesignSnapshot designSnapshot)
        {
            var designType = designSnapshot.BoosterTypes.FirstOrDefault(t => t.GetBoosterType() == boosterType);
            return designType?.Id ?? -1;
        }
    }
}
