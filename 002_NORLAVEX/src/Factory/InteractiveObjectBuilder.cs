/*
 * Listens for InteractiveSpawnSync messages between Initialize and Dispose and turns each one into
 * a placed object. CreateInteractiveObject builds the controller from the design id, then places
 * it and sets its health. It wraps the object in a selectable target view, which is handed to the
 * battle manager. Finally it registers the object both by its transform and by its runtime id.
 */
using System;
using NORLAVEX.Battle;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Factory
{
    /// <summary>
    /// Spawns an explosive object and registers it with the targeting and destroyable systems,
    /// for each interactive object the server spawns.
    /// </summary>
    public class InteractiveObjectBuilder : IInteractiveObjectBuilder, IInitializable, IDisposable
    {
        [Inject] private IMessageSubscriber _messageSubscriber;
        [Inject] private IExplosiveObjectFactory _explosiveObjectFactory;
        [Inject] private ITargetFactory _targetFactory;
        [Inject] private IDestroyableManager _destroyableManager;
        [Inject] private DestroyableIdMapper _destroyableIdMapper;
        [Inject] private IBattleManager _battleManager;

        
        public void CreateInteractiveObject(Vector3 position,Vector3 rotation,int currentHealth, int designId, int runtimeId)
        {
            var explosiveObjectController = _explosiveObjectFactory.Create(designId);
            // Rotation arrives as Euler angles in degrees and is converted with Quaternion.Euler.
            explosiveObjectController.DestroyableView.Transform.position = position;
            explosiveObjectController.DestroyableView.Transform.rotation = Quaternion.Euler(rotation);
            // Health is overwritten with the message's current value, so an object that spawns
            // already damaged starts at that value rather than at its design initial health.
            explosiveObjectController.DestroyableModel.ChangeHealth(currentHealth);
      
            // The target view is labelled with the model's Name and attached to the view's target
            // container before the battle manager receives it.
            var targetView = _targetFactory.CreateTargetSelectableView(explosiveObjectController.Target, explosiveObjectController.DestroyableModel.Name);
            targetView.ApplyTargetContainer(explosiveObjectController.DestroyableView.TargetContainer);
            _battleManager.AddTarget(targetView);

            _destroyableManager.RegisterDestroyable(explosiveObjectController.DestroyableView.Transform, explosiveObjectController);
            _destroyableIdMapper.RegisterDestroyable(explosiveObjectController, runtimeId);
        }

        public void Initialize()
        {
            _messageSubscriber.Subscribe<InteractiveSpawnSync>(OnInteractiveSpawn);
        }

        public void Dispose()
        {
            // This mirrors the Initialize subscription with the same handler, so no callback
            // remains after disposal.
            _messageSubscriber.Unsubscribe<InteractiveSpawnSync>(OnInteractiveSpawn);
        }

        private void OnInteractiveSpawn(InteractiveSpawnSync message)
        {
            CreateInteractiveObject(message.Position, message.Rotation, message.CurrentHealth, message.DesignId, message.RuntimeId);
        }
    }
}
