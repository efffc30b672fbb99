/*
 * Decides whether a booster passes one workshop filter tab. The All filter passes every booster,
 * and the Head, Torso and Belt filters map the design booster type through GetBoosterType and
 * compare the result. The Equiped filter checks the injected equipment's slots. Each instance
 * keeps one filter value for its whole lifetime.
 */
using Design.Model.Entity;
using Loging;
using System.Linq;
using NORLAVEX.Core.List.ListFilter;
using NORLAVEX.Lobby.Boosters;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class BoosterFilterStrategy : IListFilterStrategy<Booster>
    {
        private readonly FilterType _filterType;
        private readonly IBoosterEquipment _boosterEquipment;

        public BoosterFilterStrategy(FilterType filterType, IBoosterEquipment boosterEquipment)
        {
            _filterType = filterType;
            _boosterEquipment = boosterEquipment;
        }

        public bool Available(Booster booster)
        {
            Design.Model.Entity.BoosterType boosterType = booster.QualityModel.Booster.Type;

            switch (_filterType)
            {
                case FilterType.All:
                    return true;
                case FilterType.Head:
                    return boosterType.GetBoosterType() == NORLAVEX.Lobby.Boosters.BoosterType.Head;
                case FilterType.Torso:
                    return boosterType.GetBoosterType() == NORLAVEX.Lobby.Boosters.BoosterType.Torso;
                case FilterType.Belt:
                    return boosterType.GetBoosterType() == NORLAVEX.Lobby.Boosters.BoosterType.Belt;
                case FilterType.Equiped:
                    // A booster counts as equipped when any non-empty slot holds a booster with
                    // the same design id and the same quality, so the same design at another
                    // quality does not match.
                    return _boosterEquipment.Slots.Any(slot => !slot.IsEmpty && slot.Booster.Value.DesignId == booster.DesignId && slot.Booster.Value.Quality == booster.Quality);
                default:
                    // Any other filter value logs a warning and hides the booster.
                    LogService.Warning(this, LogType.Ui,
                        $"unknown booster type name '{boosterType.DesignName}' id {boosterType.Id}");
                    return false;
            }
        }
    }

}
