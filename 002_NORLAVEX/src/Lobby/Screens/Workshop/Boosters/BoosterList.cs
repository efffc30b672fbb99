/*
 * Workshop booster list built on the shared filtered list controller. Items come from an injected
 * pool and each filter value gets its own filter strategy. Every filter value shares a single
 * comparer, and items go back to the pool when the list is destroyed.
 */
using System;
using JetBrains.Annotations;
using System.Collections.Generic;
using NORLAVEX.Core.List;
using NORLAVEX.Core.List.ListFilter;
using NORLAVEX.Lobby.Boosters;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
	public class BoosterList : FilteredListController<BoosterListItem, Booster, int>
	{
		[Inject, UsedImplicitly] private BoosterListItem.Pool _itemPool;
		[Inject, UsedImplicitly] private IBoosterEquipment _boosterEquipment;

		[SerializeField, UsedImplicitly] private BoosterContextMenu _boosterItemContextMenu;

		protected override BoosterListItem CreateItem()
		{
			return _itemPool.Spawn(_boosterItemContextMenu);
		}

		protected override void InitializeComparers(Dictionary<int, IListComparer<Booster>> comparers)
		{
            var comparer = new BoosterComparer();
            // There is one key per FilterType value, cast to int, and Dictionary.Add throws if a
            // key is already present.
            foreach (FilterType filterType in Enum.GetValues(typeof(FilterType)))
				comparers.Add((int)filterType, comparer);
		}

		protected override void InitializeFilters(Dictionary<int, IListFilterStrategy<Booster>> filters)
		{
			foreach (FilterType filterType in Enum.GetValues(typeof(FilterType)))
				filters.Add((int)filterType, new BoosterFilterStrategy(filterType, _boosterEquipment));
		}

		protected override void OnDestroy()
		{
			foreach (BoosterListItem item in Items)
				_itemPool.Despawn(item);

			base.OnDestroy();
		}
	}
}
