/*
 * Tutorial step that guides the player to pick a starter outfit blueprint in the workshop and
 * start crafting it. On activation it marks up to two visible, unselected Primary-category
 * blueprints that need player level 1 or lower. Marking records their ids, pulses and glows the
 * icons and attaches click pointers, either at once or when the workshop list first fills; if a
 * qualifying item is already selected, the step finishes instead. It then follows the use menu and
 * the popup layer to move the pointer to the use button or the buy button for a marked blueprint.
 * Each frame it refreshes glows, and finishing clears highlights and unhooks every event.
 */
using DG.Tweening;
using Design.Model.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Lobby.Popups.CraftOutfit;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Lobby.Screens.Workshop.WorkshopInformation;
using NORLAVEX.Statistics.Statics;
using NORLAVEX.Tutorial.Battle.Scenarios;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Tutorial.Lobby.Scenarios.Screen.Craft.Steps
{
    public class SelectAndCraftOutfitStep : Step
    {
        public SelectAndCraftOutfitStep(ScenarioData scenarioData) :
           base(scenarioData)
        {

        }

        /// <summary>
        /// Only blueprints whose outfit is in this category can be marked.
        /// </summary>
        private const OutfitCategory OutfitCategoryForTutorial = OutfitCategory.Primary;
        private ViewLayer _popupLayer;
        private WorkshopPresenter _workshopPresenter;
        /// <summary>
        /// True while the pointer sits on the use menu's button, so hiding the menu clears only
        /// that pointer.
        /// </summary>
        private bool _isCheckHide;
        /// <summary>
        /// Prevents AddAnimationToItems from marking twice in one activation; OnFinishStep resets
        /// it.
        /// </summary>
        private bool _isActivated;
        /// <summary>
        /// Blueprint ids of marked items; OnUpdate, UseItemOpenListener and OnAddScreen all check
        /// membership here.
        /// </summary>
        private readonly List<int> _ids = new List<int>();
        /// <summary>
        /// Pointer transforms created for marked items; new ones are added only while there are
        /// fewer than two.
        /// </summary>
        private readonly List<Transform> _animations = new List<Transform>();

        protected override void OnActive()
        {
            _workshopPresenter = ViewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow as WorkshopPresenter;

            if (_workshopPresenter != null)
            {
                // Clears any animation left over, such as the craft-button pointer from the
                // open-craft step.
                TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);

                // An empty list means the workshop has not filled it yet, so marking waits for
                // OnWorkshopListInited.
                if (_workshopPresenter.OutfitsPresenter.WorkshopList.Items.Count == 0)
                {
                    _workshopPresenter.OutfitsPresenter.OnWorkshopListInited += AddAnimationToItems;
                }
                else
                {
                    AddAnimationToItems();
                }

                _workshopPresenter.OutfitsPresenter.OnUseItemOpen += UseItemOpenListener;
                _workshopPresenter.OutfitsPresenter.OnUseItemHide += OnUseMenuHide;

                _popupLayer = ViewManager.GetLayerById(ViewLayers.PopupLayer);

                _popupLayer.OnAddViewAction += OnAddScreen;
                _popupLayer.OnStartRemoveViewAction += OnRemoveView;
            }
        }

        protected override void OnFinishStep()
        {
            _animations.Clear();
            _isActivated = false;

            if (_workshopPresenter != null)
            {
                // OnStartCraft is reused here to remove the pointer and the glow from every list
                // item.
                OnStartCraft();
                _workshopPresenter.OutfitsPresenter.OnUseItemOpen -= UseItemOpenListener;
                _workshopPresenter.OutfitsPresenter.OnUseItemHide -= OnUseMenuHide;
            }

            if (_popupLayer != null)
            {
                _popupLayer.OnAddViewAction -= OnAddScreen;
                _popupLayer.OnStartRemoveViewAction -= OnRemoveView;
            }
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            // Rechecking every frame keeps glow only on items whose current data is a marked
            // blueprint, even if an item's data changes.
            if (_workshopPresenter != null && _workshopPresenter.OutfitsPresenter.WorkshopList.Items.Count != 0)
            {
                foreach (var item in _workshopPresenter.OutfitsPresenter.WorkshopList.Items)
                {
                    if (item.Data != null && _ids.Contains(item.Data.Blueprint.Id))
                    {
                        TutorialViewManager.AddGlowTo(item.Image);
                    }
                    else
                    {
                        TutorialViewManager.RemoveGlow(item.Image);
                    }
                }
            }
        }

        private void AddAnimationToItems()
        {
            if (_workshopPresenter == null)
            {
                return;
            }

            if (_isActivated)
            {
                return;
            }

            // Unsubscribing here means a later list initialisation does not run marking again,
            // whichever path started it.
            _workshopPresenter.OutfitsPresenter.OnWorkshopListInited -= AddAnimationToItems;
            int counter = 0;

            foreach (var item in _workshopPresenter.OutfitsPresenter.WorkshopList.Items)
            {
                // Items with no data, or whose own GameObject is inactive, are skipped.
                if (item.Data == null || item.gameObject.activeSelf == false)
                {
                    continue;
                }

                // Example: a visible Primary blueprint with MinPlayerLevel 1 qualifies. One with
                // MinPlayerLevel 3, or a non-Primary one, does not.
                if (item.Data.Blueprint.OutfitLevel.Outfit.Category == OutfitCategoryForTutorial
                    && item.Data.Blueprint.MinPlayerLevel <= 1)
                {
                    if (item.IsSelected)
                    {
                        // A starter item already selected ends the step and stops processing the
                        // remaining items.
                        FinishStep();
                        return;
                    }
                    else
                    {
                        _ids.Add(item.Data.Blueprint.Id);
                        // Scales the icon to 1.4 over 0.25 seconds, and the two yoyo loops bring
                        // it back to its starting scale.
                        item.Image.transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.25f).SetLoops(2, LoopType.Yoyo);
                        TutorialViewManager.AddGlowTo(item.Image);

                        // Up to two pointers are created, each parented to an item's background at
                        // 1.5 scale. Once two exist, a further item restarts them by toggling
                        // their GameObjects instead of adding more.
                        if (_animations.Count < 2)
                        {
                            var pointerAnimation = TutorialViewManager.CreateTutorialClickPointerAnimation();
                            pointerAnimation.SetParent(item.BgImage.transform, false);
                            pointerAnimation.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                            _animations.Add(pointerAnimation);
                        }
                        else
                        {
                            for (int i = 0; i < _animations.Count; i++)
                            {
                                _animations[i].gameObject.SetActive(false);
                                _animations[i].gameObject.SetActive(true);
                            }
                        }

                        counter++;
                        // Example: with three qualifying items, the first two are marked and the
                        // loop stops, so the third gets no id, glow or pointer.
                        if (counter == 2)
                        {
                            break;
                        }
                    }
                }
            }

            // Reached only when no qualifying item was already selected.
            _isActivated = true;
        }

        private void OnStartCraft()
        {
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);

            foreach (var item in _workshopPresenter.OutfitsPresenter.WorkshopList.Items)
            {
                TutorialViewManager.RemoveGlow(item.Image);
            }
        }

        private void UseItemOpenListener(int id)
        {
            if (_ids.Contains(id))
            {
                TutorialEventHandler.CompleteStep(TutorialStepStatics.SelectBlueprint);
                // Forces a canvas layout pass so the use menu's first button has its final
                // position before the pointer is attached to it.
                Canvas.ForceUpdateCanvases();
                TutorialViewManager.ShowAnimation(TutorialAnimationType.OutfitUseButton, _workshopPresenter.OutfitsPresenter.UseWorkshopItemMenu.WorkshopButtonsContainer.FirstButton.transform);
                _isCheckHide = true;
            }
            else
            {
                // Opening an unmarked blueprint removes the pointer instead of leaving it in
                // place.
                TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
            }
        }

        private void OnUseMenuHide()
        {
            if (_isCheckHide)
            {
                TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
                _isCheckHide = false;
            }
        }

        private void OnAddScreen()
        {
            // Any BuyOutfitPopup clears the pointer, but only a popup for a marked blueprint gets
            // the craft-button pointer.
            if (_popupLayer.CurrentWindow is BuyOutfitPopup popup)
            {
                TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);

                if (_ids.Contains(popup.Data.Blueprint.Id))
                {
                    TutorialViewManager.ShowAnimation(TutorialAnimationType.CraftButton, popup.BuyButton.transform);
                }
            }
        }

        private void OnRemoveView()
        {
            // Any view starting to leave the popup layer clears the pointer, including the buy
            // popup.
            TutorialViewManager.ShowAnimation(TutorialAnimationType.None, null);
        }
    }
}
