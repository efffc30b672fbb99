/*
 * Throw request built from a grenade design and the unit's positions; as a struct it is boxed when
 * passed as IAccessoryUseConfig and unboxed by GrenadeController.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Accessories.Config
{
	public struct GrenadeUseConfig : IAccessoryUseConfig
	{
		public Vector3 StartPoint { get; set; }
		public Vector3 HandPoint { get; set; }
		public Vector3 EndPoint { get; set; }
		public float MaxDistance { get; set; }
		public float Radius { get; set; }
		public string AssetName { get; set; }
		public float GravityCoef { get; set; }
		public float DistanceGravityCoef { get; set; }
	}
}
