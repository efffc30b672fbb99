/*
 * Fills a fixed set of material slots, assigned in the inspector, from a model list sorted by
 * rarity, and opens a popup when a slot is clicked. Init gives each slot its index and data and
 * hides the slots beyond the list length. OnStart subscribes to slot clicks and OnDestroy
 * unsubscribes. The click handler uses the slot index to choose which popup opens.
 */
#region

using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups.CombineMaterial;
using UnityEngine;
using Zenject;

#endregion

namespace NORLAVEX.Lobby.Screens.Workshop.Materials
{
    public class MaterialsTree : ViewPresenter
    {
        [Inject] [UsedImplicitly] private readonly ViewFacade _viewFacade;

        [SerializeField] [UsedImplicitly] private MaterialListItem[] _materialsItems;

        public MaterialListItem[] MaterialsItems => _materialsItems;

        public bool IsTutorialNow { get; set; }

        public void Init(List<MaterialItemModel> items)
        {
            // Sorts the caller's list in place, lowest rarity first; every entry needs a material
            // model, because the comparison reads its rarity.
            items.Sort(SortComparision);
            for (int i = 0; i < _materialsItems.Length; i++)
            {
                if (items.Count > i)
                {
                    _materialsItems[i].CurrentIndex = i;
                    _materialsItems[i].InitData(items[i]);
                    _materialsItems[i].gameObject.SetActive(true);
                }
                else
                {
                    _materialsItems[i].gameObject.SetActive(false);
                }
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            for (int i = 0; i < _materialsItems.Length; i++)
            {
                _materialsItems[i].OnClickEvent += OnClickEvent;
            }
        }

        protected override void OnDestroy()
        {
            if (IsDestroy)
            {
                return;
            }

            for (int i = 0; i < _materialsItems.Length; i++)
            {
                _materialsItems[i].OnClickEvent -= OnClickEvent;
            }

            base.OnDestroy();
        }

        private void OnClickEvent(int i)
        {
            var model = new CreateMaterialPopupModel
            {
                MaterialItemModel = _materialsItems[i].Data,
                IsTutorial = IsTutorialNow
            };
            // Slot 0 opens the create popup and every other slot opens the combine popup; both get
            // the slot's data and the current tutorial flag.
            if (i == 0)
            {
                // Create popup
                _viewFacade.OpenPopup<CreateMaterialPopup>(model);
            }
            else
            {
                // Combine popup
                _viewFacade.OpenPopup<CombineMaterialPopup>(model);
            }
        }

        private int SortComparision(MaterialItemModel first, MaterialItemModel second)
        {
            return first.MaterialModel.Rarity.CompareTo(second.MaterialModel.Rarity);
        }
    }
}
