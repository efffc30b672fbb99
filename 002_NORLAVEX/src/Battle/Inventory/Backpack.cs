using System.Linq;
using Design.Model;
using Design.Model.Base;
using Design.Model.Entity;
using NORLAVEX.DesignModel;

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

        /// <summary>
        /// The design's backpack of that id, flagged as the design's largest and its default one;
        /// null when the design has no such backpack.
        /// </summary>
        public static Backpack FromDesign(IDesignSnapshot designSnapshot, int designId)
        {
            var model = designSnapshot.Backpacks.Find(b => b.Id == designId);
            return model == null ? null : new Backpack(model, designSnapshot.Backpacks.Max(b => b.Slots) == model.Slots,
                model.Id == designSnapshot.BattleRulesSettings.DefaultBackpackId);
        }

        public Design.Model.Entity.Backpack Model { get; }
        public int DesignId => Model.Id;
        public int Slots => Model.Slots;
        public bool Largest { get; }
        public bool Default { get; }
    }
}
