/*
 * Builds and prepares a kit handler for one unit, passing on the shared services it was given. A
 * unit whose model is a player gets a LocalKitApplyBehaviour, which also receives the notifier and
 * the attributes updater; any other unit gets a NetworkKitApplyBehaviour. The handler is
 * initialized and given its stored kit before it is returned.
 */
using NORLAVEX.Battle.Attributes;
using NORLAVEX.Battle.Effects;
using NORLAVEX.Battle.Messages;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using Torderia.Messaging.Protocol.Dto;

namespace NORLAVEX.Battle.Unit.Kits
{
    public class KitApplyBehaviourFactory : IKitApplyBehaviourFactory
    {
        private readonly IMessageSubscriber _messageSubscriber;
        private readonly IEffectManager _effectManager;
        private readonly IEffectFactory _effectFactory;
        private readonly IMessageNotifier _messageNotifier;
        private readonly IAttributesUpdater _attributesUpdater;
        private readonly ITimerFactory _timerFactory;
        private readonly IDesignSnapshot _designSnapshot;

        public KitApplyBehaviourFactory(IMessageSubscriber messageSubscriber, IEffectManager effectManager,
            IEffectFactory effectFactory, IMessageNotifier messageNotifier, IAttributesUpdater attributesUpdater, 
            ITimerFactory timerFactory, IDesignSnapshot designSnapshot)
        {
            _effectManager = effectManager;
            _effectFactory = effectFactory;
            _messageNotifier = messageNotifier;
            _attributesUpdater = attributesUpdater;
            _timerFactory = timerFactory;
            _messageSubscriber = messageSubscriber;
            _designSnapshot = designSnapshot;
        }

        public IKitApplyBehaviour Create(IUnitController unitController, int playerId, ActiveKit activeKit)
        {
            IKitApplyBehaviour kitApplier;

            if (unitController.Model.IsPlayer)
            {
                kitApplier = new LocalKitApplyBehaviour(unitController, playerId, _messageSubscriber, _effectManager,
                    _effectFactory, _messageNotifier, _attributesUpdater, _timerFactory, _designSnapshot);
            }
            else
            {
                kitApplier = new NetworkKitApplyBehaviour(unitController, playerId, _messageSubscriber, 
                    _effectManager, _effectFactory, _timerFactory, _designSnapshot);
            }

            // Initialize comes first so the handler is subscribed to BattleStartedSync, which
            // later applies the kit stored by RestoreActiveKit. If activeKit is null, nothing is
            // restored.
            kitApplier.Initialize();
            kitApplier.RestoreActiveKit(activeKit);

            return kitApplier;
        }
    }
}
