/*
 * Pairs a design-model booster entity with a per-instance quality and runtime id, and exposes the
 * entity's Id as DesignId for both booster interfaces the class implements.
 */
using Design.Model;
using Design.Model.Base;
using Design.Model.Entity;

namespace NORLAVEX.Battle.Inventory
{
    public class Booster : IBooster, Design.Model.Unity.Api.IBooster
    {
        public Booster(Design.Model.Entity.Booster model, int quality, int runtimeId)
        {
            Model = model;
            Quality = quality;
            RuntimeId = runtimeId;
        }

        public Design.Model.Entity.Booster Model { get; }
        public int RuntimeId { get; }
        public int DesignId => Model.Id;
        public int Quality { get; }
    }
}
