/*
 * Pool that builds each item by passing one fixed asset name to a creator delegate, and
 * pre-creates the requested number of items in its constructor.
 */
using UnityEngine;

namespace NORLAVEX.Pool
{
    public class VisualPoolItems<T> : PoolItems<T> where T : Component, IItemPool<T>
    {
        public delegate T CreatorDelegate(string assetName);

        private readonly CreatorDelegate _itemCreator;
        private          string          _assetName;

        public VisualPoolItems(CreatorDelegate itemCreator,  string assetName, int preCreation = 0)
        {
            _itemCreator = itemCreator;
            _assetName = assetName;
            // Runs after both fields are set, because each creation reads them through CreateItem.
            PreCreatonItems(preCreation);
        }

        protected override T CreateItem()
        {
            return _itemCreator(_assetName);
        }
    }
}
