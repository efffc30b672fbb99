/*
 * Turns a grenade throw request into a ballistic trajectory and launches the flying grenade after
 * a short throw animation. OnEndUseAccessory computes the trajectory, stores it and starts a 0.2 s
 * wait, during which CouldUse is false. Update is ticked by the owning manager; when the wait runs
 * out it fetches a pooled grenade behaviour and starts it with the stored trajectory.
 */
using NORLAVEX.Battle.Accessories.Behaviours;
using NORLAVEX.Battle.Accessories.Config;
using NORLAVEX.Battle.Accessories.Factories;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Accessories
{
	public class GrenadeController : AccessoryController, IGrenadeController
	{
		private const float AnimationTime = 0.2f;
		private const float Sin45 = 0.701f;
		private const float GravityCoef = 20;
		private const float DistanceGravityCoef = 2f;

		private bool _grenadeAim;
		private GrenadeBehaviourConfig _grenadeBehaviourConfig;
		private GrenadeUseConfig _grenadeUseConfig;
		private float _timeToFinishAction;
		private bool _waitAnimation = false;
		public override bool CouldUse => !_waitAnimation;

		public GrenadeController(IAccessoryFactory accessoryFactory) : base(accessoryFactory)
		{
		}

		private GrenadeBehaviourConfig ThrowGranade(GrenadeUseConfig grenadeUseConfig)
		{
			_grenadeUseConfig = grenadeUseConfig;
			var maxRadius = grenadeUseConfig.MaxDistance * grenadeUseConfig.MaxDistance;
			var behaviourConfig = AccessoryFactory.GetGranadeConfig();
			behaviourConfig.StartPoint = grenadeUseConfig.HandPoint;
			behaviourConfig.EndPoint = grenadeUseConfig.EndPoint;
			behaviourConfig.SqrDistance = Vector3.SqrMagnitude(behaviourConfig.StartPoint - behaviourConfig.EndPoint);
			// A throw past MaxDistance raises the reference to its own length, so the distance
			// term becomes zero and gravity stays at the base 20.
			if (behaviourConfig.SqrDistance > maxRadius)
			{
				maxRadius = behaviourConfig.SqrDistance;
			}

			float gravityCoef = GravityCoef;
			float distanceGravityCoef = DistanceGravityCoef;

			// Gravity grows as the throw gets shorter than MaxDistance and reaches three times the
			// base at zero distance. For example, MaxDistance 10 and distance 5 give 20 × (1 + 2 ×
			// 75/100) = 50, Speed √(5 × 50) ≈ 15.8 and EndTime ≈ 2 × 15.8 × 0.701 / 50 ≈ 0.44 s.
			behaviourConfig.GravityAcceleration = gravityCoef * (1 + distanceGravityCoef * ((maxRadius - behaviourConfig.SqrDistance) / maxRadius));
			behaviourConfig.Speed = Mathf.Sqrt(Mathf.Sqrt(behaviourConfig.SqrDistance) *
			                                                   behaviourConfig.GravityAcceleration);
			behaviourConfig.EndTime = (2 * behaviourConfig.Speed * Sin45) / behaviourConfig.GravityAcceleration;
			behaviourConfig.Radius = grenadeUseConfig.Radius;
			if (behaviourConfig.GravityAcceleration < 0)
			{
				return null;
			}

			_grenadeBehaviourConfig = behaviourConfig;
			_waitAnimation = true;
			_timeToFinishAction = AnimationTime;
			return behaviourConfig;
		}

		protected override IAccessoryBehaviourConfig OnEndUseAccessory(IAccessoryUseConfig useConfig)
		{
			var grenade = (GrenadeUseConfig)useConfig;
			return ThrowGranade(grenade);
		}

		public override void Update(float deltaTime)
		{
			if (_waitAnimation)
			{
				_timeToFinishAction -= deltaTime;
				if (_timeToFinishAction <= 0)
				{
					_waitAnimation = false;
					AccessoryFactory.GetAccessoryBehaviour(AccessoryType.Grenade, _grenadeUseConfig.AssetName)
									.BeginUseAccessory(_grenadeBehaviourConfig);
				}
			}
		}
	}
}
