/*
 * Shows one booster in the workshop list: its icon, background, owned amount, stat bonus and
 * whether it is the booster equipped in the matching slot. Items come from a pool that hands each
 * one a context menu on spawn. OnInit subscribes to that menu, to the booster's amount and to the
 * slot's booster, and ResetBooster undoes all of it. Selecting an item places and shows the menu
 * and raises ItemSelected. A menu button then acts through the booster service or opens the buy
 * popup, and the item deselects.
 */
using System;
using System.Linq;
using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Boosters;
using NORLAVEX.Lobby.Popups.Boosters;
using NORLAVEX.Lobby.Services;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class BoosterListItem : ListItem<Booster>
    {
        /// <summary>
        /// Pooled items get their context menu on spawn, before OnInit subscribes to it, and are
        /// detached from it on despawn.
        /// </summary>
        public class Pool : MonoMemoryPool<BoosterContextMenu, BoosterListItem>
        {
            protected override void Reinitialize(BoosterContextMenu contextMenu, BoosterListItem item)
            {
                base.Reinitialize(contextMenu, item);
                item.ContextMenu = contextMenu;
            }

            protected override void OnDespawned(BoosterListItem item)
            {
                base.OnDespawned(item);
                item.Deinit();
            }
        }

        [Inject, UsedImplicitly] private IBoosterService _boosterService;
        [Inject, UsedImplicitly] private IBoosterEquipment _boosterEquipment;
        [Inject, UsedImplicitly] private IIconFactory _iconFactory;
        [Inject, UsedImplicitly] private ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private IViewManager _viewManager;

        [SerializeField, UsedImplicitly] private TMP_Text _countText;
        [SerializeField, UsedImplicitly] private GameObject _equipedIndicator;
        [SerializeField, UsedImplicitly] private Image _icon;
        [SerializeField, UsedImplicitly] private GameObject _selectionIndicator;
        [SerializeField, UsedImplicitly] private ListItemDeselectionTracker _deselectionTracker;
        [SerializeField, UsedImplicitly] private Transform _topContextMenuPosition;
        [SerializeField, UsedImplicitly] private Transform _bottomContextMenuPosition;
        [SerializeField, UsedImplicitly] private BoosterItemBackground _background;
        [SerializeField, UsedImplicitly] private StatsBonusBar _statsBonusBar;

        public event Action<BoosterListItem> ItemSelected;
        public event Action<BoosterListItem> ItemDeselected;

        private bool _pointerDown;
        private CompositeDisposable _boosterDisposable;
        /// <summary>
        /// True while this item has shown the context menu, so deselecting hides it and raises
        /// ItemDeselected only once.
        /// </summary>
        private bool _contextMenu;
        /// <summary>
        /// Equipment slot that accepts this booster's type, or null when none does.
        /// </summary>
        private Slot _slot;

        public Booster Booster { get; private set; }
        public BoosterContextMenu ContextMenu { get; set; }

        protected override void OnAwake()
        {
            base.OnAwake();

            _boosterDisposable = new CompositeDisposable();
        }

        protected override void OnDestroy()
        {
            Deinit();

            _boosterDisposable?.Dispose();

            base.OnDestroy();
        }

        private void OnDeselect()
        {
            MarkSelection(false);
        }

        protected override void OnInit(Booster booster)
        {
            // Clearing first drops the handlers and subscriptions of a previous booster, so a
            // reused item never reacts twice or to stale data.
            ResetBooster();
            Booster = booster;
            var boosterType = booster.QualityModel.Booster.Type.GetBoosterType();
            var boosterTypeId = booster.QualityModel.Booster.Type.Id;
            _background.SetBackground(boosterType);
            _icon.sprite = _iconFactory.CreateIcon(IconType.Booster, Booster.QualityModel.Booster.AssetName);
            Booster.Amount.Subscribe(amount => _countText.text = amount.ToString()).AddTo(_boosterDisposable);
            _statsBonusBar.Init(booster.QualityModel.UpgradeInfluences);

            // The slot is the first one whose slot types include this booster's type id.
            _slot = _boosterEquipment.Slots.FirstOrDefault(s =>
                s.Model.BoosterSlotTypes.Exists(t => t.BoosterTypeId == boosterTypeId));
            _slot?.Booster.Subscribe(OnSlotBoosterChanged).AddTo(_boosterDisposable);

            // Needs ContextMenu already set by the pool; with it null this subscription throws.
            ContextMenu.ButtonClicked += ContextMenuOnButtonClicked;
            _deselectionTracker.Init(this, ContextMenu.BoundsRectTransform);
            _deselectionTracker.Deselected += OnDeselect;
        }

        private void OnSlotBoosterChanged(Booster slotBooster)
        {
            // The indicator shows only when the slot holds a booster with both the same design id
            // and the same quality; the same design at another quality leaves it off.
            _equipedIndicator.SetActive(slotBooster != null && slotBooster.DesignId == Booster.DesignId &&
                                        slotBooster.Quality == Booster.Quality);
        }

        private void ContextMenuOnButtonClicked(BoosterContextMenu.Buttons button)
        {
            // Every item subscribed to this menu gets the click; only the selected one acts on it.
            if (!IsSelected)
            {
                return;
            }

            switch (button)
            {
                case BoosterContextMenu.Buttons.Use:
                    // Equipping needs at least one owned booster; with no amount or zero the click
                    // only closes the menu.
                    if (Booster.Amount.HasValue && Booster.Amount.Value > 0)
                    {
                        _boosterService.Equip(Booster.DesignId, Booster.Quality);
                    }

                    break;
                case BoosterContextMenu.Buttons.TakeOff:
                    if (_slot != null)
                    {
                        _boosterService.Disrobe(_slot.Model.Id);
                    }

                    break;

                case BoosterContextMenu.Buttons.Buy:
                    _viewFacade.OpenPopup<BuyBoosterPopup>(new BuyBoosterPopupViewModel(Booster));
                    break;
                default: throw new ArgumentOutOfRangeException(nameof(button), button, null);
            }

            // After any handled button the menu is hidden and ItemDeselected raised.
            MarkSelection(false);
        }


        public override void SetSelected(bool status)
        {
            base.SetSelected(status);

            MarkSelection(status);
        }

        private void MarkSelection(bool status)
        {
            if (Booster == null)
            {
                return;
            }

            _selectionIndicator.gameObject.SetActive(status);

            if (status)
            {
                // Screen y grows upward, so on a 1080-pixel-high screen an item at y 300 is in the
                // lower half, isTop is true and the menu goes to the top anchor.
                var ySide = _viewManager.GuiCamera.WorldToScreenPoint(transform.position).y;
                var isTop = ySide < Screen.height / 2;

                ContextMenu.transform.position =
                    isTop ? _topContextMenuPosition.position : _bottomContextMenuPosition.position;

                // Buy is always offered; with at least one owned, TakeOff is added when any slot
                // holds this design at this quality, otherwise Use, so an owned, unequipped
                // booster shows Buy and Use.
                var buttons = BoosterContextMenu.Buttons.Buy;

                if (Booster.Amount.Value > 0)
                {
                    var anyEquipped = _boosterEquipment.Slots.Any(s =>
                        !s.IsEmpty && s.Booster.Value.DesignId == Booster.DesignId &&
                        s.Booster.Value.Quality == Booster.Quality);

                    buttons |= anyEquipped ? BoosterContextMenu.Buttons.TakeOff : BoosterContextMenu.Buttons.Use;
                }

                _contextMenu = true;
                ContextMenu.Show(buttons, isTop);
                ItemSelected?.Invoke(this);
            }
            else if (_contextMenu)
            {
                // Deselecting an item whose menu was never shown does nothing here.
                ContextMenu.Hide();
                _contextMenu = false;
                ItemDeselected?.Invoke(this);
            }
        }

        private void ResetBooster()
        {
            if (ContextMenu != null)
            {
                ContextMenu.ButtonClicked -= ContextMenuOnButtonClicked;
            }

            _deselectionTracker.Deselected -= OnDeselect;
            // Clear disposes the booster and slot subscriptions but keeps the composite usable for
            // the next OnInit; it is disposed only in OnDestroy.
            _boosterDisposable?.Clear();
            Booster = null;
            _slot = null;
        }


        private void Deinit()
        {
            // Runs on despawn and on destroy, and also forgets the context menu, so the next spawn
            // must supply one.
            ResetBooster();
            ContextMenu = null;
        }
    }
}
