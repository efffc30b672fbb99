/*
 * Runs the workshop booster tab. It fills the booster list from the equipment's boosters, wires
 * each list item's selection events and the filter tabs, and drives the characteristics preview
 * and the slot highlights. Selecting an item previews its stat changes against the booster
 * equipped in the matching slot, or alone when that slot is empty or missing, and highlights that
 * slot. Deselecting cancels the preview and clears all highlights. SetCharacteristicsPresenter
 * must be called before any item is selected.
 */
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Core.Ui;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Screens.Character.Outfit;
using NORLAVEX.Lobby.Boosters;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Services;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class BoostersPresenter : ViewPresenter
    {
        [Inject, UsedImplicitly] private IBoosterService _boosterService;
        [Inject, UsedImplicitly] private IBoosterEquipment _boosterEquipment;
        [Inject, UsedImplicitly] private ILobbyNotificationInfo _notificationInfo;

        /// <summary>
        /// Tab index i selects the filter at this array's index i, so its order must match the tab
        /// buttons.
        /// </summary>
        [SerializeField, UsedImplicitly] private FilterType[] _filterButtonsOrder;
        [SerializeField, UsedImplicitly] private WorkshopBoosterSlotPresenter[] _boosterSlots;

        private BoosterList _boosterList;
        private TabGroup _filterTabGroup;
        private CharacteristicsPresenter _characteristicsPresenter;

        public override void BindComponents()
        {
            base.BindComponents();

            BindComponent("BoosterList", out _boosterList);
            BindComponent("FilterTabGroup", out _filterTabGroup);
        }

        public void SetCharacteristicsPresenter(CharacteristicsPresenter characteristicsPresenter)
        {
            _characteristicsPresenter = characteristicsPresenter;
        }

        protected override void Start()
        {
            base.Start();
            // The list is filled before items are subscribed, since only the items present after
            // Init get the selection handlers.
            LoadBoosterList();
            _filterTabGroup.DropSelected();
            _filterTabGroup.Buttons[0].SetActive();

            foreach (var item in _boosterList.Items)
            {
                item.ItemSelected += OnItemSelected;
                item.ItemDeselected += OnItemDeselected;
            }

            _filterTabGroup.OnToggleClickAction += OnFilterButtonClick;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            foreach (var item in _boosterList.Items)
            {
                item.ItemSelected -= OnItemSelected;
                item.ItemDeselected -= OnItemDeselected;
            }

            _filterTabGroup.OnToggleClickAction -= OnFilterButtonClick;
        }

        protected override void OnEnable()
        {
            // Opening the tab clears the new-boosters notification flag.
            _notificationInfo.NewBoosters.Value = false;
            base.OnEnable();
        }

        private void LoadBoosterList()
        {
            _boosterList.Init(_boosterEquipment.Boosters.ToList());
        }

        private void OnItemSelected(BoosterListItem selectedItem)
        {
            // The matching slot is the first one accepting the selected booster's type id; it may
            // be null.
            var slot = _boosterEquipment.Slots.FirstOrDefault(s =>
                s.Model.BoosterSlotTypes.Exists(type => type.BoosterTypeId == selectedItem.Booster.QualityModel.Booster.TypeId));

            if (slot != null && !slot.IsEmpty)
            {
                _characteristicsPresenter.AddBoosterChanges(selectedItem.Booster, slot.Booster.Value);
            }
            else
            {
                _characteristicsPresenter.AddBoosterChanges(selectedItem.Booster);
            }

            // With no slot the value is null, and since no slot's Type equals null, every slot is
            // unhighlighted.
            SetSlotHiglight(slot?.Model.BoosterSlotTypes.FirstOrDefault()?.BoosterType?.GetBoosterType());
        }

        private void OnItemDeselected(BoosterListItem deselectedItem)
        {
            _characteristicsPresenter.CancelChanges();
            SetSlotHiglight(null);
        }

        private void OnFilterButtonClick(int buttonIndex)
        {
            var filter = _filterButtonsOrder[buttonIndex];
            // The filter enum is passed to the list as its integer value.
            _boosterList.OnFilter((int) filter);
        }

        private void SetSlotHiglight(BoosterType? boosterType)
        {
            foreach (var slot in _boosterSlots)
            {
                slot.SetHighlighted(slot.Type == boosterType);
            }
        }
    }
}
