/*
 * Creates and pools the battle's accessory objects and serves as the hub for their ticking and
 * disposal. Init builds pools of explosion particles and ground circles, plus one
 * grenade-behaviour pool for each distinct design asset name, keyed by the name's hash code.
 * CreateAccessoryManager picks a local or network manager, injects it and registers it. Every
 * grenade behaviour the pools create is registered as well, so FixedTick drives managers and
 * behaviours with Unity's fixed delta time, while Dispose reaches only the managers.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Aim;
using NORLAVEX.Battle.Accessories.Behaviours;
using NORLAVEX.Battle.Accessories.Config;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Core;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Pool;
using Zenject;
using Object = UnityEngine.Object;

namespace NORLAVEX.Battle.Accessories.Factories
{
	public class AccessoryFactory : BaseFactory, IFactory, IAccessoryFactory, IDisposable, IFixedTickable
	{
		private const string AccessoryPath = "Prefabs/Accessories/";
		private const string VisualPath = "Visual/";
		private const string ExplosiveParticle = "ExplosiveParticle";
		[Inject]
		private DiContainer _container;
		[Inject]
		private BattleManager _battleManager;
		[Inject]
		private IDesignSnapshot _designSnapshot;

		private ExpandablePoolItems<ExplosiveParticle> _explosiveParticles;
		private ExpandablePoolItems<GrenadeCircle> _grenadeCircles;

		/// <summary>
		/// Keyed by AssetName.GetHashCode(); GetGrenadeBehaviour hashes the requested name the same
		/// way to find the pool.
		/// </summary>
		private Dictionary<int, VisualPoolItems<GrenadeBehaviour>> _grenadeBehaviours;

		/// <summary>
		/// Holds the managers from CreateAccessoryManager and every grenade behaviour the pools
		/// instantiate.
		/// </summary>
		private List<IFixedUpdater> _fixedUpdaters = new List<IFixedUpdater>();
		private List<IDisposable> _disposables = new List<IDisposable>();

		[Inject]
		public void Init()
		{
			_grenadeBehaviours = new Dictionary<int, VisualPoolItems<GrenadeBehaviour>>();
			_explosiveParticles =
				new ExpandablePoolItems<ExplosiveParticle>(CreateExplosiveParticle, 10);
			_grenadeCircles =
				new ExpandablePoolItems<GrenadeCircle>(CreateGrenadeCircle, 10);

			foreach (var designObject in _designSnapshot.AccessoryObjects)
			{
				if (designObject is Design.Model.Entity.Accessories.Grenade grenade)
				{
					// Grenades without an asset name get no pool, and designs that share an asset
					// name share one pool.
					if (!string.IsNullOrEmpty(grenade.AssetName))
					{
						var assetHash = grenade.AssetName.GetHashCode();
						if (!_grenadeBehaviours.ContainsKey(assetHash))
						{
							_grenadeBehaviours.Add(assetHash,
												   new VisualPoolItems<GrenadeBehaviour>(CreateGrenadeBehaviour,
																						 grenade.AssetName, 5));
						}
					}
				}
			}
		}

		public void Dispose()
		{
			for (int i = 0; i < _disposables.Count; i++)
			{
				_disposables[i].Dispose();
			}
		}

		public void FixedTick()
		{
			for (int i = 0; i < _fixedUpdaters.Count; i++)
			{
				_fixedUpdaters[i].FixedTick(UnityEngine.Time.fixedDeltaTime);
			}
		}

		public ExplosiveParticle GetExplosiveParticle()
		{
			return _explosiveParticles.GetItem();
		}

		public GrenadeBehaviourConfig GetGranadeConfig()
		{
			return new GrenadeBehaviourConfig();
		}

		/// <summary>
		/// None yields null; any value outside the two handled cases reaches the throw below.
		/// </summary>
		public IAccessoryBehaviour GetAccessoryBehaviour(AccessoryType type, string assetName)
		{
			switch (type)
			{
				case AccessoryType.None:
					return null;
				case AccessoryType.Grenade:
					{
						return GetGrenadeBehaviour(assetName);
					}
			}

			throw new ArgumentOutOfRangeException(nameof(type), type, null);
		}

		public GrenadeCircle GetGrenadeCircle()
		{
			return _grenadeCircles.GetItem();
		}

		public IAccessoryManager CreateAccessoryManager(IUnitController unitController, bool local)
		{
			IAccessoryManager accessoryManager;
			if (local)
			{
				accessoryManager = new LocalAccessoryManager(unitController, this);
			}
			else
			{
				accessoryManager = new NetworkAccessoryManager(unitController, this);
			}
			// Inject fills the manager's [Inject] fields and runs its [Inject] methods, such as
			// NetworkAccessoryManager.Initialize, which subscribes to sync messages; registering
			// the manager afterwards lets FixedTick and Dispose reach it.
			_container.Inject(accessoryManager);
			_fixedUpdaters.Add(accessoryManager);
			_disposables.Add(accessoryManager);
			return accessoryManager;
		}

		private GrenadeBehaviour CreateGrenadeBehaviour(string assetName)
		{
			// Each pooled instance combines the shared grenade prefab with the design's visual
			// prefab from the Visual subfolder, starts inactive, and is registered for fixed ticks
			// at creation, whether or not it is in use.
			var behaviour = this.Instantiate<GrenadeBehaviour>(AccessoryPath + "Grenade");
			var visual = this.Instantiate<UnityEngine.GameObject>(AccessoryPath + VisualPath + assetName);
			behaviour.ApplyVisual(visual);
			behaviour.gameObject.SetActive(false);
			behaviour.BattleManager = _battleManager;
			RegisterAccessoryBehaviour(behaviour);
			return behaviour;
		}

		private void RegisterAccessoryBehaviour(IAccessoryBehaviour accessoryBehaviour)
		{
			_fixedUpdaters.Add(accessoryBehaviour);
		}

		private IGrenadeBehaviour GetGrenadeBehaviour(string assetName)
		{
			// Uses the same hashing as Init; an asset name with no pool is logged and yields null.
			// Each grenade handed out gets a fresh explosion particle from its own pool.
			var assetHash = assetName.GetHashCode();
			if (_grenadeBehaviours.TryGetValue(assetHash, out var grenadePool))
			{
				var grenade = grenadePool.GetItem();
				var particle = GetExplosiveParticle();
				grenade.ApplyParticle(particle);
				return grenade;
			}

			Loging.LogService.Log(this, $"No grenade for {assetName}");
			return null;
		}

		private ExplosiveParticle CreateExplosiveParticle()
		{
			return this.Instantiate<ExplosiveParticle>(AccessoryPath + ExplosiveParticle);
		}

		private GrenadeCircle CreateGrenadeCircle()
		{
			return this.Instantiate<GrenadeCircle>(AccessoryPath + "GrenadeCircle");
		}
	}
}
