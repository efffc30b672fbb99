/*
 * One ingredient line of a blueprint: an optional material and its amount within that blueprint.
 */
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class Ingredient : DesignEntity
    {
        #region Properties

        public Blueprint Blueprint { get; set; }
        public int BlueprintId { get; set; }

        public Material Material { get; set; }
        public int? MaterialId { get; set; }

        public int Amount { get; set; }

        #endregion
    }
}
