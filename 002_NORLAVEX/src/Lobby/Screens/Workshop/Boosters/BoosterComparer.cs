/*
 * Orders boosters by booster type id, then booster id, then quality, and returns the first
 * comparison that is not zero.
 */
using System.Collections.Generic;
using NORLAVEX.Core.List.ListFilter;
using NORLAVEX.Lobby.Boosters;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class BoosterComparer : IListComparer<Booster>
    {
        public int Compare(Booster first, Booster second)
        {
            // A missing type id counts as -1, so a booster without a type sorts before any booster
            // whose type id is zero or more.
            int compareValue = first.QualityModel.Booster.TypeId.GetValueOrDefault(-1).CompareTo(second.QualityModel.Booster.TypeId.GetValueOrDefault(-1));

            if (compareValue != 0)
            {
                return compareValue;
            }

            compareValue = first.QualityModel.BoosterId.CompareTo(second.QualityModel.BoosterId);

            if (compareValue != 0)
            {
                return compareValue;
            }

            compareValue = first.Quality.CompareTo(second.Quality);
            return compareValue;
        }
    }
}
