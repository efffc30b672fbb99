using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.Attributes;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Creates unit controller models
    /// </summary>
    public interface IUnitModelFactory
    {
        /// <summary>
        /// Creates model for the unit controller
        /// </summary>
        /// <returns>unit model</returns>
        IUnitModel GetUnitModel();

        /// <summary>
        /// Copies the attribute values into an existing model.
        /// </summary>
        void FillAttributes(IUnitModel model, UnitAttributes attributes);
    }
}
