/*
 * Shows one inventory integer as text and, on a button click, raises the base item's click event
 * with the item's current index, not its value.
 */
using NORLAVEX.Core.List;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Popups.Inventory
{
    public class InventoryItem : ListItem<int>
    {
        [SerializeField] [JetBrains.Annotations.UsedImplicitly] private Text _text;

        [SerializeField] [JetBrains.Annotations.UsedImplicitly] private Button _button;
        
        protected override void OnInit(int data)
        {
            _text.text = data.ToString();
        }

        /// <summary>
        /// The listener is added on enable and removed on disable, so a pooled item that is
        /// re-enabled holds it once.
        /// </summary>
        protected override void OnEnable()
        {
            _button.onClick.AddListener(OnButtonClick);
        }

        protected override void OnDisable()
        {
            _button.onClick.RemoveListener(OnButtonClick);
        }

        private void OnButtonClick()
        {
            if (OnClickEvent != null)
                OnClickEvent.Invoke(CurrentIndex);
        }
    }
}
