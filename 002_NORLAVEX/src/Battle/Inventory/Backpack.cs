using Design.Model;
using Design.Model.Base;
using Design.Model.Entity;

namespace NORLAVEX.Battle.Inventory
{
    /// <summary>
    /// Runtime backpack built from design data; the flags are fixed when it is built.
    /// </summary>
    public class Backpack
    {
        public Backpack(Design.Model.Entity.Backpack model, bool largest, bool isDefault)
        {
            Model = model;
            // Largest and Default come from the caller, not from the model.
            Largest = largest;
            Default = isDefault;
        }

        public Design.Model.Entity.Backpack Model { get; }
        public int DesignId => Model.Id;
        public int Slots => Model.Slots;
        public bool Largest { get; }
        public bool Default { get; }
    }
}
