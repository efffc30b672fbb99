/*
 * Base for attribute entities; every attribute carries one double Value.
 */
using Design.Model.Base;

namespace Design.Model.Entity.Attributes
{
    public abstract class Attribute : DesignEntity
    {
        public double Value { get; set; }
    }
}
