/*
 * Picks a player's control strategy by ControlType. Network gets a NetworkControlStrategy fed by
 * the message subscriber. Any other type gets a PlayerControlStrategy driven by update ticks and a
 * new ControlView prefab instance.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Controls;
using NORLAVEX.Controls.View;
using NORLAVEX.Core;
using NORLAVEX.Core.ZenjectUi;
using Zenject;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Remote players are moved by the server's messages; the local player by the on-screen
    /// control view, put on the battle's canvas.
    /// </summary>
    public class ControlFactory : BaseFactory, IControlFactory
    {
        private const string ControlViewPath = "UI/ControlView";

        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private readonly IUpdateSubscriber _updateSubscriber;
        [Inject, UsedImplicitly] private readonly IViewManager _viewManager;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;

        public IControlStrategy Create(int playerId, ControlType controlType)
        {
            if (controlType == ControlType.Network)
            {
                return new NetworkControlStrategy(playerId, _messageSubscriber);
            }

            // The view goes under whichever canvas the view manager reports as current when Create
            // runs, and each non-network call makes another view.
            var view = Instantiate<ControlView>(ControlViewPath, _viewManager.CurrentCanvas.transform);
            view.InitIconFactory(_iconFactory);
            return new PlayerControlStrategy(_updateSubscriber, view);
        }
    }
}
