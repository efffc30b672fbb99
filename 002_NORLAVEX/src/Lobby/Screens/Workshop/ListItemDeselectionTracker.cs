/*
 * Raises Deselected when a drag starts on a selected list item, or when a left click lands outside
 * both the item and its context menu. Init must be called before the first Update or drag, since
 * both read _item. Subscribers handle the actual deselection.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Core.ZenjectUi;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop
{
    public class ListItemDeselectionTracker : MonoBehaviour, IDragHandler, IBeginDragHandler
    {
        [Inject, UsedImplicitly] private IViewManager _viewManager;

        public event Action Deselected;

        private RectTransform _contextMenuRectTransform;
        private IListItem _item;

        public void Init(IListItem item, RectTransform contextMenuRectTransform)
        {
            _item = item;
            _contextMenuRectTransform = contextMenuRectTransform;
        }

        public void Deinit()
        {
            _item = null;
            _contextMenuRectTransform = null;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (_item.IsSelected)
            {
                Deselected?.Invoke();
            }
        }

        /// <summary>
        /// Unity's event system sends OnBeginDrag only to objects that also implement IDragHandler,
        /// so this empty method is needed.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }

        private void Update()
        {
            if (!_item.IsSelected)
            {
                return;
            }

            // Both hit tests use the view manager's GUI camera, and a press inside the item or the
            // context menu keeps the selection.
            if (Input.GetMouseButtonDown(0) && !RectTransformUtility.RectangleContainsScreenPoint(_item.RectTransform, Input.mousePosition, _viewManager.GuiCamera)
                && !RectTransformUtility.RectangleContainsScreenPoint(_contextMenuRectTransform, Input.mousePosition, _viewManager.GuiCamera))
            {
                Deselected?.Invoke();
            }
        }
    }
}
