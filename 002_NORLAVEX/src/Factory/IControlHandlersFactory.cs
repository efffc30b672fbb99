using System.Collections.Generic;
using NORLAVEX.Battle.Unit.ControlHandler;
using NORLAVEX.Controls;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Builds the list of control handlers that drive a unit from a control strategy.
    /// </summary>
    public interface IControlHandlersFactory
    {
        /// <summary>
        /// Create handlers for unitController
        /// </summary>
        /// <param name="controlStrategy">control strategy implementation</param>
        /// <param name="moveSpeed"> value </param>
        /// <returns>list with handlers for input and network actions</returns>
        List<IControlHandler> CreateHandlers(IControlStrategy controlStrategy, float moveSpeed);

        /// <summary>
        /// Create handlers for NetworkUnitController
        /// </summary>
        /// <param name="controlStrategy">control strategy implementation</param>
        /// <returns>list with handlers for input and network actions</returns>
        List<IControlHandler> CreateNetworkHandlers(IControlStrategy controlStrategy);
    }
}
