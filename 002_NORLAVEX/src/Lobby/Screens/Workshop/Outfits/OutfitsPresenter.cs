/*
 * Joins the workshop list, the selected outfit's menu and the try mode view, and turns menu clicks
 * into popups or outfit service calls. OnStart wires the handlers and sets the All filter. It then
 * loads owned outfits and, in that callback, materials, ending with UpdateList. The worn, crafted
 * and craft-begun signals rebuild the list the same way. Every rebuild or filter change first
 * hides the menu and the try view. The public events let other code follow list builds and the
 * menu opening, by blueprint id, and closing. OnDestroy removes each handler OnStart added.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Core.Ui;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups.CraftOutfit;
using NORLAVEX.Lobby.Screens.Character;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Screens.Character.Outfit;
using NORLAVEX.Lobby.Screens.Workshop.WorkshopInformation;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Outfits
{
    /// <summary>
    /// The outfits tab: the workshop list (all outfits first), and for the selected outfit its menu
    /// (craft, put on or take off) and, when not owned, the try mode view. The list is built once the
    /// owned outfits and the materials are loaded, and rebuilt when outfits are worn or crafted; the
    /// lobby character puts on and takes off what is worn here.
    /// </summary>
    public class OutfitsPresenter : ViewPresenter
    {
        [Inject, UsedImplicitly] private readonly WorkshopService _workshopService;
        [Inject, UsedImplicitly] private readonly IOutfitService _outfitService;
        [Inject, UsedImplicitly] private readonly ICharacterService _characterService;
        [Inject, UsedImplicitly] private readonly MaterialService _materialService;
        [Inject, UsedImplicitly] private readonly LobbyCharacterPresenter _characterPresenter;
        [Inject, UsedImplicitly] private readonly ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        /// <summary>
        /// Maps a filter tab's index to its filter type, so it needs an entry for every index the
        /// tab group reports.
        /// </summary>
        [SerializeField, UsedImplicitly] private WorkshopFilterType[] _filterButtonsOrder;

        private WorkshopList _workshopList;
        private UseWorkshopItemMenu _useWorkshopItemMenu;
        private TryModeViewPresenter _tryModeView;
        private TabGroup _filterTabGroup;

        public event Action OnWorkshopListInited;
        public event Action<int> OnUseItemOpen;
        public event Action OnUseItemHide;

        public WorkshopList WorkshopList => _workshopList;

        public UseWorkshopItemMenu UseWorkshopItemMenu => _useWorkshopItemMenu;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("WorkshopList", out _workshopList);
            BindComponent("UseWorkshopItemMenu", out _useWorkshopItemMenu);
            BindComponent("TryModeView", out _tryModeView);
            BindComponent("FilterTabGroup", out _filterTabGroup);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _workshopList.OnItemClick += OnItemClick;
            _useWorkshopItemMenu.WorkshopButtonsContainer.FirstButton.onClick.AddListener(OnCraftClick);
            _useWorkshopItemMenu.WorkshopButtonsContainer.SecondButton.onClick.AddListener(OnUseClick);
            _filterTabGroup.OnToggleClickAction += OnFilterButtonClick;
            _signalBus.Subscribe<OutfitDressedSignal>(UpdateList);
            _signalBus.Subscribe<OutfitCraftedSignal>(UpdateList);
            _signalBus.Subscribe<OutfitCraftBeginSignal>(UpdateList);
            _workshopList.OnFilter(WorkshopFilterType.All);
            // UpdateList runs only at the end of this chain: owned outfits load first, then
            // materials.
            _characterService.GetOutfits(() => _materialService.GetMaterials(UpdateList), null);
        }

        protected override void OnDestroy()
        {
            _workshopList.OnItemClick -= OnItemClick;
            _useWorkshopItemMenu.WorkshopButtonsContainer.FirstButton.onClick.RemoveListener(OnCraftClick);
            _useWorkshopItemMenu.WorkshopButtonsContainer.SecondButton.onClick.RemoveListener(OnUseClick);
            _filterTabGroup.OnToggleClickAction -= OnFilterButtonClick;
            _signalBus.TryUnsubscribe<OutfitDressedSignal>(UpdateList);
            _signalBus.TryUnsubscribe<OutfitCraftedSignal>(UpdateList);
            _signalBus.TryUnsubscribe<OutfitCraftBeginSignal>(UpdateList);
            base.OnDestroy();
        }

        private void UpdateList()
        {
            // The menu holds a model from the previous items, so it is closed before they are
            // replaced.
            HideMenu();
            _workshopList.Init(_workshopService.GetWorkshopItems());
            OnWorkshopListInited?.Invoke();
        }

        private void OnFilterButtonClick(int buttonIndex)
        {
            HideMenu();
            _workshopList.OnFilter(_filterButtonsOrder[buttonIndex]);
        }

        private void OnItemClick(int index, WorkshopItemModel model)
        {
            _useWorkshopItemMenu.Show(model);
            // Try mode is offered only for an outfit that is not owned but has a blueprint.
            // Otherwise any earlier try view is hidden.
            if (model.OutfitItemModel == null && model.Blueprint != null)
            {
                _tryModeView.Show(model);
            }
            else
            {
                _tryModeView.Hide();
            }

            // When the item has no blueprint, the event carries -1.
            OnUseItemOpen?.Invoke(model.Blueprint?.Id ?? -1);
        }

        private void HideMenu()
        {
            // OnUseItemHide fires only if the menu had a model, so hiding an already closed menu
            // raises no event.
            var wasOpen = _useWorkshopItemMenu.Model != null;
            _useWorkshopItemMenu.Hide();
            _tryModeView.Hide();
            if (wasOpen)
            {
                OnUseItemHide?.Invoke();
            }
        }

        /// <summary>
        /// A craft under way must be finished first; an outfit without ingredients is bought.
        /// </summary>
        private void OnCraftClick()
        {
            var model = _useWorkshopItemMenu.Model;
            if (model?.Blueprint == null)
            {
                return;
            }

            // A craft in progress takes precedence over both the buy and the craft popup, whatever
            // outfit is selected.
            var outfitInProgress = _workshopService.OutfitInProgress;
            if (outfitInProgress != null)
            {
                _viewFacade.OpenPopup<FinishPreviousCraftingPopup>(outfitInProgress, force: true);
            }
            else if (model.Blueprint.Ingredients.Count == 0)
            {
                _viewFacade.OpenPopup<BuyOutfitPopup>(model, force: true);
            }
            else
            {
                _viewFacade.OpenPopup<CraftPopup>(model, force: true);
            }
        }

        /// <summary>
        /// Takes a worn outfit off; otherwise puts it on in place of the one worn in its category.
        /// </summary>
        private void OnUseClick()
        {
            var outfit = _useWorkshopItemMenu.Model?.OutfitItemModel;
            if (outfit == null)
            {
                return;
            }

            if (outfit.Dress)
            {
                // When the outfit is taken off, the callback removes the category's outfit from
                // the character and rebuilds the list.
                _outfitService.UnDress(outfit.Id, (id, category) =>
                {
                    _characterPresenter.UnwearOutfit(category.ToString());
                    UpdateList();
                });
                return;
            }

            // If the category already has a worn outfit, its id is passed to Dress as well.
            // Otherwise the one-id overload is used. In both cases the callback only dresses the
            // character.
            var dressed = _workshopService.GetDressedOutfitModel(outfit.Category);
            if (dressed != null)
            {
                _outfitService.Dress(outfit.Id, dressed.Id, id => Wear(outfit));
            }
            else
            {
                _outfitService.Dress(outfit.Id, id => Wear(outfit));
            }
        }

        private void Wear(OutfitItemModel outfit)
        {
            // The category's enum name is the slot key passed to the lobby character, as in the
            // take-off path.
            _characterPresenter.Apply(outfit.Category.ToString(), outfit.AssetName, outfit.Level);
        }
    }
}
