/*
 * Turns a control strategy into a list of control handlers. An axis strategy gets a leg handler
 * and then a weapon handler, and a network strategy gets one move-transition handler. Any other
 * strategy yields an empty list rather than null.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Unit.ControlHandler;
using NORLAVEX.Controls;
using NORLAVEX.Network.Interpolation;
using Zenject;

namespace NORLAVEX.Factory
{
    public class ControlHandlersFactory : IControlHandlersFactory
    {
        [Inject] private InterpolationFactory _interpolationFactory;

        public List<IControlHandler> CreateHandlers(IControlStrategy controlStrategy, float moveSpeed)
        {
            var handlers = new List<IControlHandler>();
            // The leg handler is added before the weapon handler, so callers that iterate the list
            // see them in that order.
            if (controlStrategy is IControlAxisStrategy handler)
            {
                AddHandlerToList(handlers,CreateLegControlHandler(handler));
                AddHandlerToList(handlers,CreateWeaponControlHandler(handler));
            }
            
            return handlers;
        }

        public List<IControlHandler> CreateNetworkHandlers(IControlStrategy controlStrategy)
        {
            var handlers = new List<IControlHandler>();
            // Only a NetworkControlStrategy qualifies here, and it is handed on as an
            // IControlTransitionStrategy.
            if (controlStrategy is NetworkControlStrategy networkControl == false)
                return handlers;
            var moveHandler = CreateMoveTransitionHandler(networkControl);
            AddHandlerToList(handlers,moveHandler);
            return handlers;
        }

        private void AddHandlerToList(List<IControlHandler> list, IControlHandler handler)
        {
            // Null handlers are dropped, so the list holds only real instances.
            if(handler!=null)
                list.Add(handler);
        }

        private MoveTransitionHandler CreateMoveTransitionHandler(IControlTransitionStrategy transitionStrategy)
        {
            return new MoveTransitionHandler(transitionStrategy);
        }
        
        private LegControlHandler CreateLegControlHandler(IControlAxisStrategy axisStrategy)
        {
            return new LegControlHandler(axisStrategy);
        }

        private WeaponControlHandler CreateWeaponControlHandler(IControlAxisStrategy axisStrategy)
        {
            return new WeaponControlHandler(axisStrategy);
        }
    }
}
