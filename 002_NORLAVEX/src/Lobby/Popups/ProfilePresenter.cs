/*
 * Profile window whose add button opens the inventory popup. The button is assigned in the
 * inspector rather than bound by path, and its listener is added in Start and removed in
 * OnDestroy.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Popups.Inventory;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Popups
{
    public class ProfilePresenter : WindowPresenter {
        [SerializeField]
        private Button _addButton;

        protected override void Start() {
            base.Start();
            _addButton.onClick.AddListener(OnAddClick);
        }

        protected override void OnDestroy() {
            _addButton.onClick.RemoveListener(OnAddClick);
            base.OnDestroy();
        }

        private void OnAddClick() {
            ViewFacade.OpenPopup<InventoryPresenter>();
        }
    }
}
