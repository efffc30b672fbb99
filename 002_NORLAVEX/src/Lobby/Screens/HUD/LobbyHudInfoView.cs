/*
 * Shows a HUD info popup that explains soft or hard currency, tokens or level XP, and closes
 * itself after a timeout or on a click outside it. Each Show method picks which child elements are
 * visible and sets the localized title and description. It then restarts the countdown, marks the
 * popup active, enables the object and plays a sound. Update runs the countdown, and the pointer
 * enter and exit handlers track whether the cursor is over the popup. The go-to button hides the
 * popup and raises OnToClick with the stored currency.
 */
using System;
using Design.Model.Enums;
using SolmeVex.Audio;
using SmartLocalization.Scripts;
using NORLAVEX.Core.ZenjectUi.Presenters;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Screens.HUD
{
    public class LobbyHudInfoView : ViewPresenter, IPointerExitHandler, IPointerEnterHandler
    {
        /// <summary>
        /// Carries the currency stored by the most recent ShowCurrency call.
        /// </summary>
        public event Action<Currency> OnToClick;

        /// <summary>
        /// Seconds the popup stays open; every Show call resets the countdown to this value.
        /// </summary>
        private const float TimeToHide = 4f;

        private ILocalizedText _title;
        private ILocalizedText _description;
        private TextMeshProUGUI _levelXpText;
        private Button _toButton;
        private Transform _longInfoTransform;

        /// <summary>
        /// Only the pointer enter and exit handlers change this, and Update reads it to decide
        /// whether a left click closes the popup.
        /// </summary>
        private bool _hasFocus;
        private float _showTime;
        private bool _isActive;
        /// <summary>
        /// Only ShowCurrency writes this, so ShowTokens and ShowLevel leave the earlier value in
        /// place.
        /// </summary>
        private Currency _currency;

        public void ShowCurrency(Currency currency)
        {
            _levelXpText.gameObject.SetActive(false);
            _currency = currency;
            _longInfoTransform.gameObject.SetActive(true);
            // Any currency other than Soft gets the hard-currency texts.
            if (currency == Currency.Soft)
            {
                _title.UpdateValue("Lobby.Hud.Info.SoftCurrency.Title");
                _description.UpdateValue("Lobby.Hud.Info.SoftCurrency.Description");
            }
            else
            {
                _title.UpdateValue("Lobby.Hud.Info.HardCurrency.Title");
                _description.UpdateValue("Lobby.Hud.Info.HardCurrency.Description");
            }

            _showTime = TimeToHide;
            _isActive = true;
            gameObject.SetActive(true);

            AudioManager.Play("info_popup_appearing");
        }

        public void ShowTokens()
        {
            _levelXpText.gameObject.SetActive(false);
            _longInfoTransform.gameObject.SetActive(false);
            _title.UpdateValue("Lobby.Hud.Info.BetCurrency.Title");
            _description.UpdateValue("Lobby.Hud.Info.BetCurrency.Description");

            _showTime = TimeToHide;
            _isActive = true;
            gameObject.SetActive(true);

            AudioManager.Play("info_popup_appearing");
        }

        public void ShowLevel(int currentOnLevel, int totalOnLevel, bool maxLevel)
        {
            _levelXpText.gameObject.SetActive(true);
            // With 120 and 500 this gives "XP 120/500 " with a trailing space; when maxLevel is
            // true both counts are ignored.
            _levelXpText.text = maxLevel ? "MAX" : $"XP {currentOnLevel}/{totalOnLevel} ";

            _longInfoTransform.gameObject.SetActive(false);
            _title.UpdateValue("Lobby.Hud.Info.Level.Title");
            _description.UpdateValue("Lobby.Hud.Info.Level.Description");

            _showTime = TimeToHide;
             _isActive = true;
            gameObject.SetActive(true);
            
            AudioManager.Play("info_popup_appearing");
        }

        public void Hide()
        {
            _isActive = false;
            gameObject.SetActive(false);
        }

        public void Update()
        {
            if (!_isActive)
                return;

            // At a delta of 0.016 seconds the countdown runs from 4 to zero in about 250 frames,
            // and Hide runs on the following frame.
            if (_showTime > 0)
                _showTime -= Time.deltaTime;
            else
                Hide();

            if (Input.GetMouseButtonDown(0))
                if (!_hasFocus)
                    Hide();
        }

        public void OnPointerExit(PointerEventData eventData) => _hasFocus = false;

        public void OnPointerEnter(PointerEventData eventData) => _hasFocus = true;

        /// <summary>
        /// The button path sits under "Long", so the button can only be seen after ShowCurrency
        /// enables that block.
        /// </summary>
        public override void BindComponents()
        {
            this.BindComponent("Title", out _title);
            this.BindComponent("Description", out _description);
            this.BindComponent("LevelXp", out _levelXpText);
            this.BindComponent("Long", out _longInfoTransform);
            this.BindComponent("Long/GoToButton", out _toButton);
        }

        protected override void OnStart()
        {
            // The listener added here is removed in OnDestroy, so it does not outlive the view.
            _toButton.onClick.AddListener(OnButtonClick);
        }

        protected override void OnDestroy()
        {
            _toButton.onClick.RemoveListener(OnButtonClick);
            base.OnDestroy();
        }
        
        private void OnButtonClick()
        {
            Hide();
            OnToClick?.Invoke(_currency);
        }
    }
}
