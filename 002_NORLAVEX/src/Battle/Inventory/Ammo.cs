/*
 * Wraps a design-model ammo entity so battle inventory code can hold it as its own type.
 */
using Design.Model;
using Design.Model.Entity;

namespace NORLAVEX.Battle.Inventory
{
    public class Ammo
    {
        public Ammo(Design.Model.Entity.Ammo model)
        {
            Model = model;
        }

        public Design.Model.Entity.Ammo Model { get; }
    }
}
