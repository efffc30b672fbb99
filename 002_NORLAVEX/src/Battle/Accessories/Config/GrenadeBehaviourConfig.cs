/*
 * Trajectory that GrenadeController computes for one throw: start and end points, squared
 * distance, gravity, launch speed, flight time and blast radius; ClearData zeroes every one of
 * them.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Accessories.Config
{
	public class GrenadeBehaviourConfig : AccessoryBehaviourConfig<GrenadeBehaviourConfig>
	{
		public Vector3 EndPoint { get; set; }
		public Vector3 StartPoint { get; set; }
		public float EndTime { get; set; }
		public float Speed { get; set; }
		public float GravityAcceleration { get; set; }
		public float SqrDistance { get; set; }
		public float Radius { get; set; }

		protected override void ClearData()
		{
			EndPoint = Vector3.zero;
			StartPoint = Vector3.zero;
			EndTime = 0;
			Speed = 0;
			GravityAcceleration = 0;
			SqrDistance = 0;
			Radius = 0;
		}
	}
}
