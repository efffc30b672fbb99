/*
 * Runs a promo-code window: the typed code goes to the injected promo service, and result signals
 * set the status text, colour, check icon and use button. Button, input and signal subscriptions
 * all follow OnEnable/OnDisable, so results that arrive while the window is disabled are not
 * handled. Localized texts fall back to their own key when the localization manager returns null.
 */
using JetBrains.Annotations;
using SmartLocalization;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.PromoCode
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class PromoCodePresenter : WindowPresenter
    {
        [Inject] [UsedImplicitly] private IIconFactory _iconFactory;

        [Inject] [UsedImplicitly] private IPromoService _promoService;

        [Inject] [UsedImplicitly] private readonly SignalBus _signalBus;

        [SerializeField] [UsedImplicitly] private Sprite _activeButtonSprite;

        [SerializeField] [UsedImplicitly] private Sprite _unactiveButtonSprite;

        private TMP_InputField _codeInputField;
        private Button _useButton;
        private Image _useButtonBackground;
        /// <summary>
        /// Neutral colour for the initial hint, then success and failure colours for results.
        /// </summary>
        readonly Color _descriptionColor = new Color32(175, 170, 161, 255);
        readonly Color _successColor = new Color32(113, 169, 60, 255);
        readonly Color _failedColor = new Color32(220, 63, 51, 255);
        private Image _checkIcon;
        private TextMeshProUGUI _descriptionText;
        /// <summary>
        /// Last input value handled by OnInputValueChanged; it starts null.
        /// </summary>
        private string _promoCode;
        /// <summary>
        /// None until a code is sent; after a code is accepted (Success), Use closes instead of
        /// submitting.
        /// </summary>
        private PromoCodeStatus _status;

        public override void BindComponents()
        {
            base.BindComponents();
            
            BindComponent("PromoInputField", out _codeInputField);
            BindComponent("UseButton", out _useButton);
            BindComponent("UseButton", out _useButtonBackground);
            BindComponent("PromoInputField/CheckIcon", out _checkIcon);
            BindComponent("ValidationStatusText", out _descriptionText);
            // If no localized text is found, the key itself is shown.
            _descriptionText.text = LanguageManager.Instance.GetTextValue("Lobby.PromoCode.Description") ?? "Lobby.PromoCode.Description";
            _descriptionText.color = _descriptionColor;
            _status = PromoCodeStatus.None;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _useButton.onClick.AddListener(OnUseCode);
            _signalBus.Subscribe<PromoUsedSignal>(OnPromoUsed);
            _signalBus.Subscribe<PromoUseFailSignal>(OnPromoUseFail);
            _codeInputField.onValueChanged.AddListener(OnInputValueChanged);
        }

        protected override void OnDisable()
        {
            _useButton.onClick.RemoveListener(OnUseCode);
            _signalBus.TryUnsubscribe<PromoUsedSignal>(OnPromoUsed);
            _signalBus.TryUnsubscribe<PromoUseFailSignal>(OnPromoUseFail);
            _codeInputField.onValueChanged.RemoveListener(OnInputValueChanged);
            base.OnDisable();
        }

        private void OnUseCode()
        {
            if (_status == PromoCodeStatus.Success)
            {
                Close();
                return;
            }
            
            // Shows a loading icon and locks the input and button until OnPromoUsed or
            // OnPromoUseFail answers.
            _checkIcon.gameObject.SetActive(true);
            _checkIcon.sprite = _iconFactory.CreateIcon("UI/IconsUI/icon_input_loading");
            
            _promoService.Use(_codeInputField.text);
            _codeInputField.interactable = false;
            SetActiveButton(false);
        }

        private void OnPromoUsed(PromoUsedSignal promoUsedSignal)
        {
            _status = promoUsedSignal.PromoCodeStatus;
            // Only Success leaves the button active, as a close button, and locks the input. Any
            // other status disables the button and unlocks the input, so editing the code
            // re-enables the button.
            SetActiveButton(_status == PromoCodeStatus.Success);
            _codeInputField.interactable = _status != PromoCodeStatus.Success;
            
            // The status name is appended to the key, so a Success status looks up
            // Lobby.PromoCode.Description.Success.
            _descriptionText.text = LanguageManager.Instance.GetTextValue($"Lobby.PromoCode.Description.{_status}") ?? $"Lobby.PromoCode.Description.{_status}";
            // Success is shown in the success colour and icon; every other status uses the failed
            // colour and warning icon.
            _descriptionText.color = _status == PromoCodeStatus.Success ? _successColor : _failedColor;
            
            _checkIcon.sprite = _iconFactory.CreateIcon(_status == PromoCodeStatus.Success ? 
                "UI/IconsUI/icon_check" :
                "UI/IconsUI/icon_warning");
        }

        /// <summary>
        /// Unlike OnPromoUsed, this leaves _status unchanged and the button disabled; it also
        /// leaves the check icon visible with the warning sprite.
        /// </summary>
        private void OnPromoUseFail()
        {
            _checkIcon.sprite = _iconFactory.CreateIcon("UI/IconsUI/icon_warning");
            _descriptionText.text = LanguageManager.Instance.GetTextValue("Lobby.PromoCode.Description.Failed") ?? "Lobby.PromoCode.Description.Failed";
            _descriptionText.color = _failedColor;
            
            _codeInputField.interactable = true;
        }

        private void OnInputValueChanged(string value)
        {
            // On the first edit _promoCode is null and string.Equals returns false, so that edit
            // is always handled; later, an unchanged value is skipped.
            if (value.Equals(_promoCode))
                return;
            
            _checkIcon.gameObject.SetActive(false);
            _promoCode = value;
            SetActiveButton(true);
        }

        /// <summary>
        /// Interactability and background sprite are both set on every call; the button label is
        /// not touched.
        /// </summary>
        private void SetActiveButton(bool active)
        {
            _useButton.interactable = active;
            _useButtonBackground.sprite = active ? _activeButtonSprite : _unactiveButtonSprite;
        }
    }
}
