/*
 * Fills four fixed material trees from the material service, matching tree i to the design's i-th
 * material type. OnStart asks the service to load materials with UpdateTrees as the callback. It
 * also subscribes UpdateTrees to the signals that change what is held, so every refresh reads the
 * service's current receipts again. OnDestroy unsubscribes with TryUnsubscribe, which does not
 * throw when a subscription is absent.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Signals.Shop;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Materials
{
    /// <summary>
    /// The materials tab: one tree per material type (in design order), each with every material of
    /// its type and the amount held. Refreshed when materials are made or bought, and when a craft takes them (it begins or ends).
    /// </summary>
    public class MaterialsPresenter : ViewPresenter
    {
        [Inject, UsedImplicitly] private readonly MaterialService _materialService;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private MaterialsTree _firstMaterialTree;
        private MaterialsTree _secondMaterialTree;
        private MaterialsTree _thirdMaterialTree;
        private MaterialsTree _fourthMaterialTree;

        public MaterialsTree FirstMaterialTree => _firstMaterialTree;
        public MaterialsTree SecondMaterialTree => _secondMaterialTree;
        public MaterialsTree ThirdMaterialTree => _thirdMaterialTree;
        public MaterialsTree FourthMaterialTree => _fourthMaterialTree;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Trees/First", out _firstMaterialTree);
            BindComponent("Trees/Second", out _secondMaterialTree);
            BindComponent("Trees/Third", out _thirdMaterialTree);
            BindComponent("Trees/Fourth", out _fourthMaterialTree);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _signalBus.Subscribe<MaterialCombinedSignal>(UpdateTrees);
            _signalBus.Subscribe<DailyDealBoughtSignal>(UpdateTrees);
            _signalBus.Subscribe<OutfitCraftBeginSignal>(UpdateTrees);
            _signalBus.Subscribe<OutfitCraftFinishSignal>(UpdateTrees);
            // The first fill happens in this load callback, not directly in OnStart.
            _materialService.GetMaterials(UpdateTrees);
        }

        protected override void OnDestroy()
        {
            _signalBus.TryUnsubscribe<MaterialCombinedSignal>(UpdateTrees);
            _signalBus.TryUnsubscribe<DailyDealBoughtSignal>(UpdateTrees);
            _signalBus.TryUnsubscribe<OutfitCraftBeginSignal>(UpdateTrees);
            _signalBus.TryUnsubscribe<OutfitCraftFinishSignal>(UpdateTrees);
            base.OnDestroy();
        }

        private void UpdateTrees()
        {
            // Receipts without a material model are dropped, because the grouping below reads
            // MaterialModel.TypeId.
            var materials = _materialService.GetMaterialsReciepts().Where(m => m.MaterialModel != null).ToList();
            var trees = new[] {_firstMaterialTree, _secondMaterialTree, _thirdMaterialTree, _fourthMaterialTree};
            for (var i = 0; i < trees.Length; i++)
            {
                // Trees past the design's type count get an empty list. Example: with 3 types, the
                // fourth tree is initialised empty. With 6 types, the fifth and sixth are not
                // shown, since only four trees exist.
                var type = i < _designSnapshot.MaterialTypes.Count ? _designSnapshot.MaterialTypes[i] : null;
                trees[i].Init(type == null ? new List<MaterialItemModel>() : materials.Where(m => m.MaterialModel.TypeId == type.Id).ToList());
            }
        }
    }
}
