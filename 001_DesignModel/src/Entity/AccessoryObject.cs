/*
 * Abstract localized entity holding a tier value and a float delay between uses.
 */
using Design.Model.Api;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public abstract class AccessoryObject : LocalizedEntity, IEntityTier
    {
        public int ValueTier { get; set; }
        public float TimeBetweenUse { get; set; }
    }
}
