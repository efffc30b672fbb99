/*
 * Creates a CharacterPresenter from "Prefabs/CharacterPresenter" through the Zenject container,
 * attaches it to the current canvas and resets its scale to one.
 */
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.UI;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Factory
{
	public class CharacterFactory : IFactory<CharacterPresenter>, IValidatable
	{
		[Inject, UsedImplicitly] private readonly IViewManager _viewManager;
		[Inject, UsedImplicitly] private readonly DiContainer _container;

		public CharacterPresenter Create()
		{
			var character =_container.InstantiatePrefabResourceForComponent<CharacterPresenter>("Prefabs/CharacterPresenter");
			// Passing false keeps the prefab's local position instead of its world position.
			character.Transform.SetParent(_viewManager.CurrentCanvas.transform, false);
			character.Transform.localScale = Vector3.one;
			return character;
		}

		public void Validate()
		{
		}
	}
}
