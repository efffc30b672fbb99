using System;
using System.Collections.Generic;
using UnityEngine;

namespace NORLAVEX.Core.List
{
    /// <summary>
    /// Shows a list of models, one item each, under this object. Items are created on demand and
    /// kept for reuse: Init refills them in order and hides the ones left over. Clicking an item
    /// selects it alone and raises OnItemClick with its index and model.
    /// </summary>
    public abstract class ListController<TItem, TModel> : MonoBehaviour where TItem : ListItem<TModel>
    {
        private readonly List<TItem> _items = new List<TItem>();

        public event Action<int, TModel> OnItemClick;

        public IList<TItem> Items => _items;

        public virtual void Init(IList<TModel> models)
        {
            Show(models);
        }

        protected abstract TItem CreateItem();

        protected void Show(IList<TModel> models)
        {
            for (var i = 0; i < models.Count; i++)
            {
                if (i == _items.Count)
                {
                    var created = CreateItem();
                    created.transform.SetParent(transform, false);
                    created.OnClickEvent += OnClick;
                    _items.Add(created);
                }

                var item = _items[i];
                item.gameObject.SetActive(true);
                item.SetSelected(false);
                item.CurrentIndex = i;
                item.InitData(models[i]);
            }

            for (var i = models.Count; i < _items.Count; i++)
            {
                _items[i].SetSelected(false);
                _items[i].gameObject.SetActive(false);
            }
        }

        protected virtual void OnDestroy()
        {
        }

        private void OnClick(int index)
        {
            foreach (var item in _items)
            {
                item.SetSelected(item.CurrentIndex == index && item.gameObject.activeSelf);
            }

            OnItemClick?.Invoke(index, _items[index].Data);
        }
    }
}
