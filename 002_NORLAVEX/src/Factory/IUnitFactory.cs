using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Creates unit controllers for the local player or for sync-only units.
    /// </summary>
    public interface IUnitFactory
    {
        /// <summary>
        /// Instantiates, injects and initializes IUnitController
        /// </summary>
        /// <param name="local"> is player or sync-only </param>
        /// <param name="assetName"> unitController asset name </param>
        /// <returns> IUnitController </returns>
        IUnitController CreateUnit(bool local, string assetName);
    }
}
