using UnityEngine;

namespace NORLAVEX.Battle.UI
{
    /// <summary>
    /// On-screen pointer toward a shot fired out of view; pooled by ShootPointersPool.
    /// </summary>
    public class ShootPointer : MonoBehaviour
    {
    }
}
