using UnityEngine;

namespace NORLAVEX.SafeZone
{
    /// <summary>
    /// The effect played on a unit hurt outside the safe zone; handed out by the danger zone
    /// damage factory.
    /// </summary>
    public class DangerZoneDamageParticle : MonoBehaviour
    {
    }
}
