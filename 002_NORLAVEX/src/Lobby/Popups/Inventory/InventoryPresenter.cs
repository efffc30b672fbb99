using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core.List.ListFilter;
using NORLAVEX.Core.Ui;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;

namespace NORLAVEX.Lobby.Popups.Inventory
{
    /// <summary>
    /// Lists the numbers it is opened with (none when opened without), filtered by the tab chosen:
    /// the serialized order maps each tab to a filter.
    /// </summary>
    public class InventoryPresenter : WindowPresenter<IList<int>>
    {
        [SerializeField, UsedImplicitly] private ListFilterType[] _filterButtonsOrder;

        private InventoryList _inventoryList;
        private TabGroup _filterTabGroup;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("InventoryList", out _inventoryList);
            BindComponent("FilterTabGroup", out _filterTabGroup);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _filterTabGroup.OnToggleClickAction += OnFilterButtonClick;
            _inventoryList.Init(Data ?? new List<int>());
        }

        protected override void OnDestroy()
        {
            _filterTabGroup.OnToggleClickAction -= OnFilterButtonClick;
            base.OnDestroy();
        }

        private void OnFilterButtonClick(int buttonIndex)
        {
            _inventoryList.OnFilter(_filterButtonsOrder[buttonIndex]);
        }
    }
}
