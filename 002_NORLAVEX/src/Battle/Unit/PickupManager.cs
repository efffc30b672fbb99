using System;
using System.Collections.ObjectModel;
using System.Linq;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.SceneObjects;
using Torderia.Messaging.Protocol.Dto.Enums;
using Zenject;

namespace NORLAVEX.Battle.Unit
{
    /// <summary>
    /// Pickups of the local unit: the item the scanner detects becomes the selected one; picking
    /// up asks the server with one PickupItemNotify per container and item type. A resource
    /// selected while the backpack is full offers a replacement, done by Swap with the resource to
    /// drop.
    /// </summary>
    public class PickupManager : IPickupManager
    {
        [Inject]
        private IMessageSubscriber _messageSubscriber;

        [Inject]
        private IMessageNotifier _messageNotifier;

        private IUnitController _unitController;
        private bool _resourceReplacement;

        public event Action<ISceneObjectModel> ItemSelected;
        public event Action ItemDeselected;
        public event Action<ISceneObjectModel> ResourceReplacementActivated;
        public event Action ResourceReplacementDeactivated;

        public ISceneObjectModel SelectedObject { get; private set; }

        public void Initialize()
        {
            _messageSubscriber.Subscribe<DetectedSceneObjectSync>(OnDetectedSceneObject);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<DetectedSceneObjectSync>(OnDetectedSceneObject);
        }

        public void Init(IUnitController unitController)
        {
            _unitController = unitController;
        }

        public void Pickup(Collection<ISceneObjectModel> sceneObject)
        {
            foreach (var group in sceneObject.GroupBy(o => new { o.ContainerId, o.RuntimeType }))
            {
                var message = _messageNotifier.GetMessage<PickupItemNotify>();
                message.ContainerId = group.Key.ContainerId;
                message.RuntimeType = group.Key.RuntimeType;
                foreach (var model in group)
                {
                    message.RuntimeIds.Add(model.RuntimeId);
                }

                _messageNotifier.Send(message);
            }
        }

        /// <summary>
        /// Picks up the selected item, dropping the item with the given runtime id for it.
        /// </summary>
        public void Swap(int dropObjectRuntimeId)
        {
            if (SelectedObject == null)
            {
                return;
            }

            var message = _messageNotifier.GetMessage<PickupItemNotify>();
            message.ContainerId = SelectedObject.ContainerId;
            message.RuntimeType = SelectedObject.RuntimeType;
            message.RuntimeIds.Add(SelectedObject.RuntimeId);
            message.SwapRuntimeId = dropObjectRuntimeId;
            _messageNotifier.Send(message);

            DeactivateResourceReplacement();
        }

        public void DeactivateResourceReplacement()
        {
            if (!_resourceReplacement)
            {
                return;
            }

            _resourceReplacement = false;
            ResourceReplacementDeactivated?.Invoke();
        }

        private void OnDetectedSceneObject(DetectedSceneObjectSync message)
        {
            var model = message.SceneObject != null ? message.SceneObject.Model : null;
            if (model == SelectedObject)
            {
                return;
            }

            DeactivateResourceReplacement();
            SelectedObject = model;
            if (model == null)
            {
                ItemDeselected?.Invoke();
                return;
            }

            ItemSelected?.Invoke(model);
            if (model.RuntimeType == PickupType.Resource && IsBackpackFull())
            {
                _resourceReplacement = true;
                ResourceReplacementActivated?.Invoke(model);
            }
        }

        private bool IsBackpackFull()
        {
            if (_unitController == null)
            {
                return false;
            }

            var backpack = _unitController.Inventory.Backpack.Value;
            return backpack != null && _unitController.Inventory.Resources.Count >= backpack.Slots;
        }
    }
}
