using UniRx;

namespace Templates.ItemList
{
    /// <summary>
    /// One entry of the sample item list.
    /// </summary>
    public class ItemModel
    {
        public ItemModel(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public ReactiveProperty<bool> IsSelected { get; } = new ReactiveProperty<bool>();
    }
}
