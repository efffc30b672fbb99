using JetBrains.Annotations;
using UnityEngine;

namespace NORLAVEX.UI.Game.Inventory.Pickup
{
    /// <summary>
    /// The battle window listing what can be picked up where the player stands; View is its
    /// visible part, active while the window is open.
    /// </summary>
    public class PickupWindowPresenter : MonoBehaviour
    {
        [SerializeField, UsedImplicitly]
        private GameObject _view;

        public GameObject View => _view;
    }
}
