using JetBrains.Annotations;
using UniRx;
using UnityEngine;

namespace NORLAVEX.UI.Game.Inventory
{
    /// <summary>
    /// The battle inventory panel; its button toggles the panel, and Opened tells whether it is
    /// shown.
    /// </summary>
    public class InventoryView : MonoBehaviour
    {
        [SerializeField, UsedImplicitly]
        private InventoryButton _inventoryButton;

        [SerializeField, UsedImplicitly]
        private GameObject _content;

        private readonly ReactiveProperty<bool> _opened = new ReactiveProperty<bool>(false);

        public IReadOnlyReactiveProperty<bool> Opened => _opened;

        [UsedImplicitly]
        private void Start()
        {
            _content.SetActive(false);
            _inventoryButton.OpenButton.onClick.AddListener(OnOpenButtonClick);
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            _inventoryButton.OpenButton.onClick.RemoveListener(OnOpenButtonClick);
            _opened.Dispose();
        }

        private void OnOpenButtonClick()
        {
            _opened.Value = !_opened.Value;
            _content.SetActive(_opened.Value);
        }
    }
}
