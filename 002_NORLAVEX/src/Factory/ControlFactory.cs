using JetBrains.Annotations;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Controls;
using NORLAVEX.Core;
using Zenject;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Remote players are moved by the server's messages; the local player by its controls.
    /// </summary>
    public class ControlFactory : IControlFactory
    {
        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private readonly IUpdateSubscriber _updateSubscriber;

        public IControlStrategy Create(int playerId, ControlType controlType)
        {
            if (controlType == ControlType.Network)
            {
                return new NetworkControlStrategy(playerId, _messageSubscriber);
            }

            return new PlayerControlStrategy(_updateSubscriber);
        }
    }
}
