using System.Collections.Generic;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Battle.Signals;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.SceneObjects
{
    /// <summary>
    /// Keeps a scene object for every item the server spawns, announces each with
    /// SpawnSceneObjectSignal, and takes picked-up items away (PickupSceneObjectSignal) while
    /// spawning the items a pickup dropped. A lying weapon shows its weapon visual; every item has
    /// a trigger the local unit's scanner can touch.
    /// </summary>
    public class SceneObjectManager : ISceneObjectManager, IInitializable, System.IDisposable
    {
        [Inject]
        private IMessageSubscriber _messageSubscriber;

        [Inject]
        private SignalBus _signalBus;

        [Inject]
        private IWeaponFactory _weaponFactory;

        [Inject]
        private IDesignSnapshot _designSnapshot;

        private readonly List<SceneObjectContainer> _containers = new List<SceneObjectContainer>();

        public int SceneContainerId { get; private set; } = -1;

        public void Initialize()
        {
            _messageSubscriber.Subscribe<InitSceneRuntimeIdSync>(OnInitSceneRuntimeId);
            _messageSubscriber.Subscribe<SceneObjectSpawnSync>(OnSceneObjectSpawn);
            _messageSubscriber.Subscribe<PickupItemSync>(OnPickupItem);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<InitSceneRuntimeIdSync>(OnInitSceneRuntimeId);
            _messageSubscriber.Unsubscribe<SceneObjectSpawnSync>(OnSceneObjectSpawn);
            _messageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);
            _containers.Clear();
        }

        private void OnInitSceneRuntimeId(InitSceneRuntimeIdSync message)
        {
            SceneContainerId = message.SceneRuntimeId;
        }

        private void OnSceneObjectSpawn(SceneObjectSpawnSync message)
        {
            foreach (var model in message.SceneObjects)
            {
                Spawn(model);
            }
        }

        private void OnPickupItem(PickupItemSync message)
        {
            foreach (var model in message.PickupItems)
            {
                Remove(model);
            }

            foreach (var model in message.DroppedItems)
            {
                Spawn(model);
            }
        }

        private void Spawn(ISceneObjectModel model)
        {
            var container = new GameObject("SceneObject" + model.RuntimeId).AddComponent<SceneObjectContainer>();
            container.Init(model);

            var trigger = container.gameObject.AddComponent<CapsuleCollider>();
            trigger.isTrigger = true;

            if (model is WeaponModel)
            {
                var weapon = _designSnapshot.Weapons.Find(w => w.Id == model.DesignId);
                if (weapon != null && !string.IsNullOrEmpty(weapon.AssetName))
                {
                    _weaponFactory.GetVisual(weapon.AssetName).transform.SetParent(container.transform, false);
                }
            }

            _containers.Add(container);
            _signalBus.Fire(new SpawnSceneObjectSignal { SceneObjectContainer = container });
        }

        /// <summary>
        /// Items are matched by runtime id and model type, since ids of different kinds may repeat.
        /// </summary>
        private void Remove(ISceneObjectModel model)
        {
            var container = _containers.Find(c => c.Model.RuntimeId == model.RuntimeId && c.Model.GetType() == model.GetType());
            if (container == null)
            {
                return;
            }

            _containers.Remove(container);
            _signalBus.Fire(new PickupSceneObjectSignal { SceneObjectContainer = container });
            Object.Destroy(container.gameObject);
        }
    }
}
