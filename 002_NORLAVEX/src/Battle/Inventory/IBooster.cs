namespace NORLAVEX.Battle.Inventory
{
    /// <summary>
    /// A booster held in battle: design data and quality for the attribute builder, plus the
    /// runtime id of this copy.
    /// </summary>
    public interface IBooster : Design.Model.Unity.Api.IBooster
    {
        Design.Model.Entity.Booster Model { get; }

        int RuntimeId { get; }
    }
}
