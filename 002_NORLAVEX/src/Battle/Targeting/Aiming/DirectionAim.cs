using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Targets;
using UnityEngine;

namespace NORLAVEX.Battle.Targeting.Aiming
{
    public class DirectionAim : IAim
    {
        /// <summary> Vew model of target </summary>
        public ITargetSelectable Target { get; set; }

        /// <summary> Direction of shooting </summary>
        public Vector3 Direction { get; set; }

        /// <summary>
        /// Copied from the controller's ShootAnimationTime when the aim is created.
        /// </summary>
        public float AnimationTime { get; set; }
    }
}
