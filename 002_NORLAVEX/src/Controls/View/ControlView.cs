using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Controls.View
{
    /// <summary>
    /// The on-screen battle controls with the weapon slot and switch buttons. While BlockControl is
    /// set none of its controls respond; the selected slot's button is the one that cannot be
    /// tapped again.
    /// </summary>
    public class ControlView : MonoBehaviour
    {
        [SerializeField] private Button _weaponSwitchButton;
        [SerializeField] private Button _firstWeaponSlot;
        [SerializeField] private Button _secondWeaponSlot;

        private bool _blockControl;
        private int _selectedSlot = -1;

        public Button WeaponSwitchButton => _weaponSwitchButton;

        public Button FirstWeaponSlot => _firstWeaponSlot;

        public Button SecondWeaponSlot => _secondWeaponSlot;

        public bool BlockControl
        {
            get => _blockControl;
            set
            {
                _blockControl = value;
                foreach (var selectable in GetComponentsInChildren<Selectable>(true))
                {
                    selectable.interactable = !value;
                }

                if (!value)
                {
                    SetSelectedSlot(_selectedSlot);
                }
            }
        }

        public void SetSelectedSlot(int index)
        {
            _selectedSlot = index;
            if (_blockControl)
            {
                return;
            }

            _firstWeaponSlot.interactable = index != 0;
            _secondWeaponSlot.interactable = index != 1;
        }
    }
}
