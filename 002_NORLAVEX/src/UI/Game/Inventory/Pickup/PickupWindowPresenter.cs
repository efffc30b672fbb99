/*
 * Keeps one pickup panel in step with the pickup manager's current selection, redrawing it in full
 * on each selection change, each OpenBoxSync and each PickupItemSync. Init must run first: it
 * stores the unit controller, hooks those events, wires the two fixed buttons and draws the first
 * state. Clicking open only sends an OpenBoxNotify, and the panel redraws when the OpenBoxSync
 * arrives, not on the click. Picking up checks reload and backpack space first and only then asks
 * the pickup manager. OnDestroy unhooks everything, but only when Init ran.
 */
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Core.Extensions;
using NORLAVEX.UI.Game.ToastNotification;
using NORLAVEX.UI.Game.ToastNotification.Domain;
using TMPro;
using Torderia.Messaging.Protocol.Dto.Enums;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.UI.Game.Inventory.Pickup
{
    /// <summary>
    /// The battle window listing what can be picked up where the player stands; View is its
    /// visible part, active while the unit's scanner has an item or a box selected. An item shows
    /// its name and a pickup button; a closed box an open button; an open box one button per item
    /// in it. Nothing is picked up during a reload, nor a material while the backpack is full: a
    /// toast says why.
    /// </summary>
    public class PickupWindowPresenter : MonoBehaviour
    {
        /// <summary>
        /// Resources path of the button prefab that is instantiated once for each item in an open
        /// box.
        /// </summary>
        private const string ItemPath = "UI/PickupItem";

        [SerializeField, UsedImplicitly]
        private GameObject _view;

        [SerializeField, UsedImplicitly]
        private TMP_Text _name;

        [SerializeField, UsedImplicitly]
        private Button _pickupButton;

        [SerializeField, UsedImplicitly]
        private Button _openButton;

        [SerializeField, UsedImplicitly]
        private Transform _content;

        [Inject, UsedImplicitly] private readonly IPickupManager _pickupManager;
        [Inject, UsedImplicitly] private readonly ISceneObjectManager _sceneObjectManager;
        [Inject, UsedImplicitly] private readonly IMessageNotifier _messageNotifier;
        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private readonly IToastNotificationManager _toastNotificationManager;

        /// <summary>
        /// Set only by Init; while it is null nothing has been subscribed, which OnDestroy checks.
        /// </summary>
        private IUnitController _unitController;

        public GameObject View => _view;

        public void Init(IUnitController unitController)
        {
            _unitController = unitController;
            _pickupManager.ItemSelected += OnItemSelected;
            _pickupManager.ItemDeselected += Show;
            _messageSubscriber.Subscribe<OpenBoxSync>(OnOpenBox);
            _messageSubscriber.Subscribe<PickupItemSync>(OnPickupItem);
            // The lambda reads SelectedObject at click time, so the button picks up whatever is
            // selected then, not what was selected at Init.
            _pickupButton.onClick.AddListener(() => Pickup(_pickupManager.SelectedObject));
            _openButton.onClick.AddListener(OnOpenButtonClick);
            Show();
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            // Without Init no handler was added, so there is nothing to remove.
            if (_unitController == null)
            {
                return;
            }

            _pickupManager.ItemSelected -= OnItemSelected;
            _pickupManager.ItemDeselected -= Show;
            _messageSubscriber.Unsubscribe<OpenBoxSync>(OnOpenBox);
            _messageSubscriber.Unsubscribe<PickupItemSync>(OnPickupItem);
        }

        /// <summary>
        /// The model argument is ignored, because Show reads the selection from the pickup manager
        /// again.
        /// </summary>
        private void OnItemSelected(ISceneObjectModel model)
        {
            Show();
        }

        private void OnOpenBox(OpenBoxSync message)
        {
            Show();
        }

        private void OnPickupItem(PickupItemSync message)
        {
            Show();
        }

        /// <summary>
        /// Cases: nothing selected hides the view and clears the name; a plain item shows its name
        /// and the pickup button; a closed box shows the open button; an open box shows its name
        /// and one button per item in it.
        /// </summary>
        private void Show()
        {
            var selected = _pickupManager.SelectedObject;
            var box = selected as BoxModel;
            _view.SetActive(selected != null);
            _name.text = selected == null ? string.Empty : _sceneObjectManager.GetName(selected);
            _pickupButton.gameObject.SetActive(selected != null && box == null);
            _openButton.gameObject.SetActive(box != null && !box.Opened);
            // Old item buttons are removed on every call, so repeated redraws never stack
            // duplicates, and the list stays empty unless an open box is selected.
            _content.DestroyChildren();

            if (box == null || !box.Opened)
            {
                return;
            }

            foreach (var item in box.Content)
            {
                var button = Instantiate(Resources.Load<Button>(ItemPath), _content);
                button.name = "Item";
                button.GetComponentInChildren<TMP_Text>().text = _sceneObjectManager.GetName(item);
                // Each iteration captures its own item, so each button picks up the item it is
                // labelled with.
                button.onClick.AddListener(() => Pickup(item));
            }
        }

        /// <summary>
        /// The open button is active only while a closed box is selected, so SelectedObject is that
        /// box here.
        /// </summary>
        private void OnOpenButtonClick()
        {
            var message = _messageNotifier.GetMessage<OpenBoxNotify>();
            message.RuntimeId = _pickupManager.SelectedObject.RuntimeId;
            _messageNotifier.Send(message);
        }

        private void Pickup(ISceneObjectModel item)
        {
            var inventory = _unitController.Inventory;
            // With no active weapon this counts as not reloading.
            if (_unitController.GetActiveWeapon()?.IsReloading() ?? false)
            {
                _toastNotificationManager.ShowSingleNotification(new PickupWhileReloadingNotification());
            }
            else if (item.RuntimeType == PickupType.Resource && inventory.Backpack.Value != null && inventory.Resources.Count >= inventory.Backpack.Value.Slots)
            {
                // Reached for a resource when a backpack is equipped and the resources fill its
                // slots, e.g. 5 held with 5 slots; without a backpack this check does not block.
                _toastNotificationManager.ShowSingleNotification(new OutOfSpaceNotification(inventory.Backpack.Value.Model));
            }
            else
            {
                // The pickup manager takes a collection, so the single item is wrapped in one.
                _pickupManager.Pickup(new Collection<ISceneObjectModel> {item});
            }
        }
    }
}
