/*
 * Localized, tiered entity whose only extra data is a slot count.
 */
using Design.Model.Api;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class Backpack : LocalizedEntity, IEntityTier
    {
        public int ValueTier { get; set; }
        public int Slots { get; set; }
    }
}
