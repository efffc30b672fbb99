/*
 * Shows either a locked state with the required player level or a craft button for one workshop
 * item. When the button is clicked, it opens one of three popups. The panel is hidden in OnStart,
 * which also attaches the click listener, and OnDestroy removes that listener. OnCraftClick reads
 * the item model stored by the most recent Show call.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups.CraftOutfit;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Services;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Outfits
{
    public class TryModeViewPresenter : ViewPresenter
    {
        [Inject, UsedImplicitly] private readonly ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private WorkshopService _workshopService;

        [SerializeField, UsedImplicitly] private Button _craftButton;
        [SerializeField, UsedImplicitly] private GameObject _lockedGameObject;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _levelText;

        private WorkshopItemModel _workshopItemModel;

        public void Show(WorkshopItemModel itemModel)
        {
            _workshopItemModel = itemModel;
            // Locked items show the lock object and hide the craft button, and unlocked items do
            // the reverse, so exactly one of the two is active.
            _lockedGameObject.SetActive(!itemModel.IsUnlocked);
            _craftButton.gameObject.SetActive(itemModel.IsUnlocked);
            // The minimum level is written whether or not the item is locked.
            _levelText.text = itemModel.Blueprint.MinPlayerLevel.ToString();
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        protected override void OnStart()
        {
            base.OnStart();
            gameObject.SetActive(false);
            _craftButton.onClick.AddListener(OnCraftClick);
        }
        
        protected override void OnDestroy()
        {
            _craftButton.onClick.RemoveListener(OnCraftClick);
            base.OnDestroy();
        }

        private void OnCraftClick()
        {
            OutfitInProgress outfitInProgress = _workshopService.OutfitInProgress;
            // A craft already in progress takes priority, so the finish popup opens for that
            // outfit whatever item is selected.
            if (outfitInProgress != null)
            {
                _viewFacade.OpenPopup<FinishPreviousCraftingPopup>(outfitInProgress, force: true);
            }
            else if(_workshopItemModel.Blueprint.Ingredients.Count == 0)
            {
                // A blueprint with an empty ingredient list is bought directly rather than
                // crafted.
                _viewFacade.OpenPopup<BuyOutfitPopup>(_workshopItemModel, force: true);
            }
            else
            {
                _viewFacade.OpenPopup<CraftPopup>(_workshopItemModel, force: true);
            }
        }
    }
}
