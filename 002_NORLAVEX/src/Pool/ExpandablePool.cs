/*
 * ExpandablePoolItems makes pool items through a creator delegate passed in by the caller, instead
 * of through a fixed factory. The field is set before PreCreatonItems runs, so any CreateItem call
 * during pre-creation already has a creator. The other classes are empty Zenject MonoMemoryPool
 * subclasses, each tied to one component type so that each pool can be bound as its own type.
 */
using Zenject;
using UnityEngine;

namespace NORLAVEX.Pool
{
    public class ExpandablePoolItems<T> : PoolItems<T> where T : Component, IItemPool<T>
    {
        private readonly CreatorDelegate _itemCreator;

        public ExpandablePoolItems(CreatorDelegate itemCreator, int preCreation = 0)
        {
            this._itemCreator = itemCreator;
            
            PreCreatonItems(preCreation);
        }

        public delegate T CreatorDelegate();

        protected override T CreateItem()
        {
            return _itemCreator();
        }
    }

    #region Lobby

    public class ListPool : MonoMemoryPool<Lobby.Popups.Inventory.InventoryItem>
    {
    }

    public class RequiredMaterialItemPool : MonoMemoryPool<Lobby.Screens.Workshop.Materials.RequiredMaterialListItem>
    {
    }

    #endregion

    #region Game

    public class ShootPointersPool : MonoMemoryPool<Battle.UI.ShootPointer>
    {
    }

    public class MinimapShootPointersPool : MonoMemoryPool<Battle.Minimap.Pointer.MinimapShootPointer>
    {
    }

    public class MinimapSquadMemberPointersPool : MonoMemoryPool<Battle.Squad.UI.Minimap.MinimapSquadMemberPointer>
    {
    }

    public class GuideTeamMinimapPointersPool : MonoMemoryPool<Battle.Squad.UI.Minimap.GuideTeamMinimapPointer>
    {
    }

    public class GuideTeamFlagMinimapPointersPool : MonoMemoryPool<Battle.Squad.UI.Minimap.GuideTeamFlagMinimapPointer>
    {
    }

    #endregion
}
