using System.Collections.Generic;
using System.Linq;
using NORLAVEX.Core.List.ListFilter;

namespace NORLAVEX.Core.List
{
    /// <summary>
    /// A list that shows only the models the current filter lets through, ordered by that filter's
    /// comparer when it has one. The filters and comparers are keyed by TFilter and filled by the
    /// subclass on first use; the first filter is default(TFilter), a key without a strategy shows
    /// every model.
    /// </summary>
    public abstract class FilteredListController<TItem, TModel, TFilter> : ListController<TItem, TModel>
        where TItem : ListItem<TModel>
    {
        private Dictionary<TFilter, IListComparer<TModel>> _comparers;
        private Dictionary<TFilter, IListFilterStrategy<TModel>> _filters;
        private IList<TModel> _models = new List<TModel>();
        private TFilter _filter;

        public override void Init(IList<TModel> models)
        {
            _models = models;
            Show(Filtered());
        }

        public void OnFilter(TFilter filter)
        {
            _filter = filter;
            Show(Filtered());
        }

        protected abstract void InitializeComparers(Dictionary<TFilter, IListComparer<TModel>> comparers);

        protected abstract void InitializeFilters(Dictionary<TFilter, IListFilterStrategy<TModel>> filters);

        private List<TModel> Filtered()
        {
            if (_filters == null)
            {
                _comparers = new Dictionary<TFilter, IListComparer<TModel>>();
                _filters = new Dictionary<TFilter, IListFilterStrategy<TModel>>();
                InitializeComparers(_comparers);
                InitializeFilters(_filters);
            }

            IListFilterStrategy<TModel> strategy;
            IListComparer<TModel> comparer;
            var models = _filters.TryGetValue(_filter, out strategy) ? _models.Where(strategy.Available).ToList() : _models.ToList();
            if (_comparers.TryGetValue(_filter, out comparer))
            {
                // A stable sort, so models the comparer holds equal keep their order.
                models = models.Select((model, index) => new {model, index}).OrderBy(p => p.model, Comparer<TModel>.Create(comparer.Compare))
                    .ThenBy(p => p.index).Select(p => p.model).ToList();
            }

            return models;
        }
    }
}
