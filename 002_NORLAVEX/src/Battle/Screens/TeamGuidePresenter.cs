using UnityEngine;

namespace NORLAVEX.Battle.Screens
{
    /// <summary>
    /// Squad guide element that the UI factory places, through the container, under a given parent.
    /// </summary>
    public class TeamGuidePresenter : MonoBehaviour
    {
    }
}
