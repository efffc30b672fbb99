using NORLAVEX.Battle.Destroyable;

namespace NORLAVEX.Battle.ExplosiveObject
{
    /// <summary>
    /// Health of an explosive interactive object, its asset and its blast radius.
    /// </summary>
    public interface IExplosiveObjectModel : IDestroyableModel
    {
        string AssetName { get; set; }

        float Radius { get; set; }
    }
}
