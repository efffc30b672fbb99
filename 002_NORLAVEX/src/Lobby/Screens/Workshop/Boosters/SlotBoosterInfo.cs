/*
 * Popup for an equipped booster that shows its localized name and description and a take-off
 * button. Once shown, it hides itself after four seconds. It also hides when the mouse is released
 * with no press on the popup since the last release. Taking the booster off hides it through the
 * service's callback.
 */
using JetBrains.Annotations;
using SmartLocalization.Scripts;
using NORLAVEX.Lobby.Boosters;
using NORLAVEX.Lobby.Services;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class SlotBoosterInfo : MonoBehaviour, IPointerDownHandler
    {
        private const float TimeToHide = 4f;

        [SerializeField, UsedImplicitly] private LocalizedText _name;
        [SerializeField, UsedImplicitly] private LocalizedText _description;
        [SerializeField, UsedImplicitly] private Button _takeOffButton;

        [Inject, UsedImplicitly] private IBoosterService _boosterService;

        private Slot _slot;
        /// <summary>
        /// Set by a press on the popup and cleared at each mouse release; a release with it unset
        /// means the tap was outside, which hides the popup.
        /// </summary>
        private bool _pointerDown;
        private float _showTime;
        private bool _isActive;

        public void Show(Booster booster, Slot slot)
        {
            _slot = slot;
            _name.UpdateValue(booster.QualityModel.Booster.GetLocalizationField(Design.Model.Enums.LocalizationField.Name));
            _description.UpdateValue(booster.QualityModel.Booster.GetLocalizationField(Design.Model.Enums.LocalizationField.Description));
            gameObject.SetActive(true);
            _showTime = TimeToHide;
            _isActive = true;
        }

        public void Hide()
        {
            _isActive = false;
            gameObject.SetActive(false);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _pointerDown = true;
        }

        private void Start()
        {
            _takeOffButton.onClick.AddListener(OnTakeOffButtonClick);
        }

        private void OnDestroy()
        {
            _takeOffButton.onClick.RemoveListener(OnTakeOffButtonClick);
        }

        private void OnEnable()
        {
            // Counting the press as inside keeps the mouse release of the click that opened the
            // popup from closing it at once.
            _pointerDown = true;
        }

        private void LateUpdate()
        {
            if (!_isActive)
            {
                return;
            }

            // The timer counts down by frame time, so at 60 frames per second four seconds last
            // about 240 frames.
            if (_showTime > 0f)
            {
                _showTime -= Time.deltaTime;
            }
            else
            {
                Hide();
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (!_pointerDown)
                {
                    Hide();
                }

                _pointerDown = false;
            }
        }

        private void OnTakeOffButtonClick()
        {
            // The button takes the press, not the popup, so the press is marked here to keep the
            // release from hiding the popup; Disrobe is given Hide as its callback instead.
            _pointerDown = true;
            _boosterService.Disrobe(_slot.Model.Id, Hide);
        }
    }
}
