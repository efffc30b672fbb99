/*
 * Decides whether a workshop item passes one filter type, fixed at construction; WorkshopList
 * builds one of these for each filter type.
 */
using Design.Model.Enums;
using NORLAVEX.Core.List.ListFilter;

namespace NORLAVEX.Lobby.Screens.Workshop
{
    /// <summary>
    /// Lets through the outfits of one category, the worn ones (AllDressed), or all of them.
    /// </summary>
    public class WorkshopFilterStrategy : IListFilterStrategy<WorkshopItemModel>
    {
        private readonly WorkshopFilterType _filterType;

        public WorkshopFilterStrategy(WorkshopFilterType filterType)
        {
            _filterType = filterType;
        }

        public bool Available(WorkshopItemModel model)
        {
            // The category comes through the blueprint chain, and any missing link gives null.
            // Null matches no category case, so such items appear only under AllDressed, when
            // worn, or under the default.
            var category = model.Blueprint?.OutfitLevel?.Outfit?.Category;
            switch (_filterType)
            {
                case WorkshopFilterType.AllDressed:
                    // AllDressed looks only at the owned outfit's Dress flag, not at the
                    // blueprint.
                    return model.OutfitItemModel != null && model.OutfitItemModel.Dress;
                case WorkshopFilterType.Head:
                    return category == OutfitCategory.Head;
                case WorkshopFilterType.Torso:
                    return category == OutfitCategory.Torso;
                case WorkshopFilterType.Legs:
                    return category == OutfitCategory.Legs;
                case WorkshopFilterType.Feet:
                    return category == OutfitCategory.Feet;
                default:
                    // All, and any filter type not listed above, lets every item through.
                    return true;
            }
        }
    }
}
