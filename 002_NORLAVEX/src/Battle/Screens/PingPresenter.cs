using UnityEngine;

namespace NORLAVEX.Battle.Screens
{
    /// <summary>
    /// Battle HUD element for the connection ping, made by the UI factory without the container.
    /// </summary>
    public class PingPresenter : MonoBehaviour
    {
    }
}
