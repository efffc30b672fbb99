/*
 * Wraps the required Button so that setting interactable through this component also swaps the
 * button image's sprite and shows either the enabled or the disabled localized label. onClick and
 * interactable forward to the Button fetched in Awake, so neither works before Awake has run. Text
 * returns the label that matches the last applied state.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization.Scripts.uGUI;

namespace NORLAVEX.Core.Ui
{
    [RequireComponent(typeof(Button))]
    public class DisableableButton : MonoBehaviour
    {
        private Button _button;

        [Header("Button Image")]
        [SerializeField, UsedImplicitly] private Image _buttonImage;
        
        [SerializeField, UsedImplicitly] private LocalizedTextMeshPro _onText;
        [SerializeField, UsedImplicitly] private LocalizedTextMeshPro _offText;
        [SerializeField, UsedImplicitly] private Sprite _onImageSprite;
        [SerializeField, UsedImplicitly] private Sprite _offImageSprite;

        /// <summary>
        /// Copy of the interactable flag from the last UpdateState call. It stays false until
        /// interactable is first set through this component.
        /// </summary>
        private bool _state;

        public LocalizedTextMeshPro Text => _state ? _onText : _offText;

        public Button.ButtonClickedEvent onClick
        {
            get => _button.onClick;
            set => _button.onClick = value;
        }
        public bool interactable
        {
            get => _button.interactable;
            set
            {
                _button.interactable = value;
                UpdateState();
            }
        }

        /// <summary>
        /// The sprite is written only when an image is assigned. The labels are reached through
        /// null-conditional calls.
        /// </summary>
        private void UpdateState()
        {
            _state = _button.interactable;

            Sprite sprite;
            if (_button.interactable)
            {
                sprite = _onImageSprite;

                _onText?.gameObject.SetActive(true);
                _offText?.gameObject.SetActive(false);
            }
            else
            {
                sprite = _offImageSprite;

               _onText?.gameObject.SetActive(false);
               _offText?.gameObject.SetActive(true);
            }

            if (_buttonImage != null)
            {
                _buttonImage.sprite = sprite;
            }
        }

        private void Awake()
        {
            _button = GetComponent<Button>();
        }
    }
}
