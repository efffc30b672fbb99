/*
 * Holds an accessory's aim state (a direction and a shoot flag) and passes the cancel status to
 * its grenade circle, which must be assigned before SetCancelStatus is called.
 */
using NORLAVEX.Aim;
using NORLAVEX.Targets.Pointers;
using UnityEngine;

namespace NORLAVEX.Battle.Accessories {
	public class AccessoryPointer : IRotatePointer {
		public bool IsDirectionShoot { get; set; }
		public Vector3 Direction { get; set; }

		public GrenadeCircle Circle { get; set; }
		
		public void SetCancelStatus(bool cancel) {
			Circle.SetCancel(cancel);
		}
	}
}
