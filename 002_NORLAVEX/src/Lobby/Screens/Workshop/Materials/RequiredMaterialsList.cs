/*
 * List controller for required-material items. It only supplies items by spawning them from the
 * injected pool and leaves the rest of the list handling to the base class.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Factory;
using NORLAVEX.Pool;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Materials
{
    public class RequiredMaterialsList : ListController<RequiredMaterialListItem, MaterialItemModel>
    {
        [Inject] [UsedImplicitly] private RequiredMaterialItemPool _requiredMaterialItemPool;

        protected override RequiredMaterialListItem CreateItem()
        {
            return _requiredMaterialItemPool.Spawn();
        }
    }
}
