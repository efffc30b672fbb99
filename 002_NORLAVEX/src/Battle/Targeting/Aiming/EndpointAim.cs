/*
 * Aim variant that carries only an endpoint, with no target.
 */
using UnityEngine;

namespace NORLAVEX.Battle.Targeting.Aiming
{
    public class EndpointAim : IAim
    {
        /// <summary> Endpoint </summary>
        public Vector3 Endpoint { get; set; }
    }
}
