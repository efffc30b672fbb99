using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.UI.Game.Inventory
{
    /// <summary>
    /// The battle HUD button that opens and closes the inventory.
    /// </summary>
    public class InventoryButton : MonoBehaviour
    {
        [SerializeField, UsedImplicitly]
        private Button _openButton;

        public Button OpenButton => _openButton;
    }
}
