using System.Collections.Generic;

namespace Templates.ItemList
{
    /// <summary>
    /// Replaces the items of the shared ItemCollectionModel.
    /// </summary>
    public class RefreshItemsSignal
    {
        public List<ItemModel> Items { get; set; }
    }

    /// <summary>
    /// Fired by an item presenter when its item is clicked.
    /// </summary>
    public class ItemSelectSignal
    {
        public ItemModel Item { get; set; }
    }
}
