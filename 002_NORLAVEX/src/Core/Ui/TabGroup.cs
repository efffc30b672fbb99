/*
 * Relays toggle changes from a fixed set of tab buttons as the index of each tab that is on.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace NORLAVEX.Core.Ui
{
    public class TabGroup : MonoBehaviour
    {
        [SerializeField, UsedImplicitly] private TabToggleButton[] _buttons;
        
        public event Action<int> OnToggleClickAction;

        public TabToggleButton[] Buttons => _buttons;

        /// <summary>
        /// Turns every tab off and makes all of them clickable again.
        /// </summary>
        public void DropSelected()
        {
            for (var i = 0; i < _buttons.Length; i++)
            {
                _buttons[i].isOn = false;
                _buttons[i].interactable = true;
            }
        }

        private void Start()
        {
            for(int i = 0; i < _buttons.Length; i ++)
            {
                _buttons[i].onValueChanged.AddListener(OnToggleClick);
            }
        }

        /// <summary>
        /// The changed flag is ignored and every button is scanned. The event is raised once per
        /// tab that is on, or not at all when the change turned a tab off.
        /// </summary>
        private void OnToggleClick(bool arg0)
        {
            for(int i = 0; i < _buttons.Length; i ++)
            {
                if (_buttons[i].isOn)
                {
                    OnToggleClickAction?.Invoke(i);
                }
            }
        }
    }
}
