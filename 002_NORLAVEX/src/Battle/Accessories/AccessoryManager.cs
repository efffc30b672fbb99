/*
 * Per-unit accessory hub: the constructor registers one GrenadeController, FixedTick runs the
 * subclass hook and then ticks every controller, and subclasses use the protected helpers to turn
 * a grenade design id and a target point into a GrenadeUseConfig and to show the red damage ring.
 * Design data comes from an injected snapshot that AccessoryFactory fills right after
 * construction, so it is unavailable inside constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Base;
using Design.Model.Entity;
using Design.Model.Entity.Accessories;
using NORLAVEX.Battle.Accessories.Config;
using NORLAVEX.Battle.Accessories.Factories;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Core;
using NORLAVEX.DesignModel;
using Zenject;

namespace NORLAVEX.Battle.Accessories
{
	public abstract class AccessoryManager : IAccessoryManager, IDisposable, IFixedUpdater
	{
		[Inject]
		private DesignSnapshot _designSnapshot;
		private IUnitController _unitController;

		private readonly List<IAccessoryController> _accessoryControllers;
		protected readonly Dictionary<AccessoryType, IAccessoryController> AccessoryControllersByType;

		private IAccessoryFactory _accessoryFactory;

		public DesignSnapshot DesignSnapshot => _designSnapshot;
		public IAccessoryFactory AccessoryFactory => _accessoryFactory;

		public AccessoryManager(IAccessoryFactory accessoryFactory, IUnitController unitController)
		{
			// The type-keyed map lets subclasses reach a controller by accessory type, and the
			// list built from its values is what FixedTick iterates.
			AccessoryControllersByType = new Dictionary<AccessoryType, IAccessoryController>
			{
				{AccessoryType.Grenade, new GrenadeController(accessoryFactory)}
			};
			_accessoryControllers = new List<IAccessoryController>();
			_accessoryControllers = AccessoryControllersByType.Values.ToList();
			_unitController = unitController;
			_accessoryFactory = accessoryFactory;
		}

		public void BeginUse()
		{
		}

		public void EndUse()
		{
		}

		public void Dispose()
		{
			OnDispose();
		}

		public void FixedTick(float deltaTime)
		{
			OnFixedUpdate(deltaTime);
			for (int i = 0; i < _accessoryControllers.Count; i++)
			{
				_accessoryControllers[i].Update(deltaTime);
			}
		}

		protected Design.Model.Entity.Accessories.Grenade GetGrenadeDesign(int designId)
		{
			// Linear search by Id; the as-cast also yields null, logged below, when the entry with
			// that Id is another accessory kind.
			var designObject = DesignSnapshot.AccessoryObjects.Find(o => o.Id == designId) as Design.Model.Entity.Accessories.Grenade;
			if (designObject == null)
			{
				UnityEngine.Debug.LogError($"No such grenade design id = {designId}");
			}
			return designObject;
		}

		protected GrenadeUseConfig GetGrenadeConfig(int designId, UnityEngine.Vector3 endPoint)
		{
			// StartPoint and HandPoint are sampled from the unit's view at call time, so they
			// reflect where the unit and its left hand are now; range, radius, asset and gravity
			// values come from the design.
			var designEntity = GetGrenadeDesign(designId);
			var grenadeUseConfig = new GrenadeUseConfig
			{
				EndPoint = endPoint,
				StartPoint = _unitController.View.Transform.position,
				HandPoint = _unitController.View.LeftHandTransform.position,
				MaxDistance = designEntity.ThrowDistance,
				Radius = designEntity.Radius,
				AssetName = designEntity.AssetName,
				GravityCoef = designEntity.GravityCoef,
				DistanceGravityCoef = designEntity.DistanceGravityCoef
			};

			return grenadeUseConfig;
		}

		/// <summary>
		/// Takes a fresh circle from the factory pool, shows it red at the landing point with the
		/// blast radius, and asks it to hide at endTime, which both callers pass as the grenade's
		/// flight time.
		/// </summary>
		protected void ShowDamageGrenadeCircle(UnityEngine.Vector3 endPoint, float radius, float endTime)
		{
			var grenadeCircle = _accessoryFactory.GetGrenadeCircle();
			grenadeCircle.SetColor(UnityEngine.Color.red);
			grenadeCircle.fadeInTime = 0.3f;
			grenadeCircle.fadeOutTime = 1f;

			grenadeCircle.transform.position = endPoint;
			grenadeCircle.ShowCircle(false);
			grenadeCircle.Radius = radius;
			grenadeCircle.HideCircle(endTime);
		}

		protected virtual void OnFixedUpdate(float deltaTime)
		{
		}

		protected virtual void OnBeginUse()
		{
		}

		protected virtual void OnDispose()
		{
		}
	}
}
