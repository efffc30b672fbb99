using Zenject;

namespace Templates.ItemList
{
    /// <summary>
    /// Reuses item presenters; a spawned presenter shows the given item.
    /// </summary>
    public class ItemPresenterPool : MonoMemoryPool<ItemModel, ItemPresenter>
    {
        protected override void Reinitialize(ItemModel model, ItemPresenter item)
        {
            base.Reinitialize(model, item);
            item.Init(model);
        }
    }
}
