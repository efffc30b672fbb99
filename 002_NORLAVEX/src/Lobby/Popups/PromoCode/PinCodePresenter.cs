/*
 * Drives a pincode window where the user either generates a pincode through the injected pincode
 * service or types one in and submits it. BindComponents must run first: it resolves every child
 * element by path and starts with only the select menu shown. Button and input listeners follow
 * OnEnable/OnDisable, while the service's results arrive as signal-bus signals subscribed from
 * Start to OnDestroy. A successful use stores the returned account, character and secret on the
 * profile model. It also turns the use button into an OK button that loads the Loading scene.
 */
using JetBrains.Annotations;
using SmartLocalization;
using SmartLocalization.Scripts.uGUI;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.PromoCode
{
    public class PinCodePresenter : WindowPresenter
    {
        /// <summary>
        /// SetActiveButton turns the two button keys into label text; the other keys are assigned
        /// to the description text's Key.
        /// </summary>
        private const string AcceptButtonKey = "Lobby.Pincode.Accept";
        private const string OkButtonKey = "Lobby.Pincode.Ok";
        private const string ValidationErrorKey = "Lobby.Pincode.NotValid";
        private const string SuccessKey = "Lobby.Pincode.Success";
        private const string DescriptionKey = "Lobby.Pincode.Description";
        private const string GenerateDescriptionKey = "Lobby.Pincode.GenerateDescription";
        
        [Inject] [UsedImplicitly] private IPincodeService _pincodeService;

        [Inject] [UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;

        [Inject] [UsedImplicitly] private ZenjectSceneLoader _sceneLoader;

        [Inject] [UsedImplicitly] private readonly SignalBus _signalBus;

        [SerializeField] [UsedImplicitly] private Sprite _activeButtonSprite;

        [Inject] [UsedImplicitly] private IIconFactory _iconFactory;

        [SerializeField] [UsedImplicitly] private Sprite _unactiveButtonSprite;

        private TMP_InputField _codeInputField;
        private Button _generateButton;
        private Button _enterButton;
        private Transform _syncContainer;
        private Transform _buttonContainer;
        private Transform _enterContainer;
        private Transform _generateContainer;
        private Button _useButton;
        private Image _useButtonBackground;
        
        /// <summary>
        /// Description text colours for a successful and a failed pincode.
        /// </summary>
        readonly Color _successColor = new Color32(113, 169, 60, 255);
        readonly Color _failedColor = new Color32(220, 63, 51, 255);
        
        private TextMeshProUGUI _useButtonText;
        private TextMeshProUGUI _pincodeText;
        private Image _checkIcon;
        private LocalizedTextMeshPro _descriptionText;

        /// <summary>
        /// Set only by OnPincodeSuccess and cleared only by OnEnterButton; while true, the use
        /// button loads the Loading scene instead of submitting.
        /// </summary>
        private bool _pincodeSucceed;

        public override void BindComponents()
        {
            base.BindComponents();
            
            BindComponent("ButtonContainer", out _buttonContainer);
            BindComponent("SyncContainer", out _syncContainer);
            BindComponent("SyncContainer/EnterContainer", out _enterContainer);
            BindComponent("SyncContainer/GenerateContainer", out _generateContainer);
            
            BindComponent("ButtonContainer/GenerateButton", out _generateButton);
            BindComponent("ButtonContainer/EnterButton", out _enterButton);
            
            BindComponent("SyncContainer/EnterContainer/InputField", out _codeInputField);
            BindComponent("SyncContainer/EnterContainer/UseButton", out _useButton);
            // The same UseButton object is bound twice, once for its Button and once for the Image
            // background whose sprite SetActiveButton swaps.
            BindComponent("SyncContainer/EnterContainer/UseButton", out _useButtonBackground);
            BindComponent("SyncContainer/EnterContainer/UseButton/Text", out _useButtonText);
            BindComponent("SyncContainer/EnterContainer/InputField/CheckIcon", out _checkIcon);
            BindComponent("SyncContainer/ValidationStatusText", out _descriptionText);
            BindComponent("SyncContainer/GenerateContainer/PincodeText", out _pincodeText);
            
            // The window opens on the select menu with the mode buttons visible and the sync panel
            // hidden.
            _buttonContainer.gameObject.SetActive(true);
            _syncContainer.gameObject.SetActive(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            _generateButton.onClick.AddListener(OnGenerateButton);
            _enterButton.onClick.AddListener(OnEnterButton);
            _useButton.onClick.AddListener(OnUseCode);
            _codeInputField.onValueChanged.AddListener(OnInputValueChanged);
        }

        protected override void OnDisable()
        {
            _generateButton.onClick.RemoveListener(OnGenerateButton);
            _enterButton.onClick.RemoveListener(OnEnterButton);
            _useButton.onClick.RemoveListener(OnUseCode);
            _codeInputField.onValueChanged.RemoveListener(OnInputValueChanged);
            base.OnDisable();
        }

        protected override void Start()
        {
            base.Start();
            
            // These subscriptions last until OnDestroy, so results still update the window while
            // it is disabled.
            _signalBus.Subscribe<PincodeSuccessSignal>(OnPincodeSuccess);
            _signalBus.Subscribe<PincodeFailedSignal>(OnPincodeFailed);
            _signalBus.Subscribe<PincodeInitiateFailedSignal>(OnPincodeInitiateFailed);
            _signalBus.Subscribe<PincodeInitiateSuccessSignal>(OnPincodeInitiateSuccess);
            
            // The use button starts non-interactable, labelled with the accept text.
            SetActiveButton(false, AcceptButtonKey);
        }

        protected override void OnDestroy()
        {
            _signalBus.TryUnsubscribe<PincodeSuccessSignal>(OnPincodeSuccess);
            _signalBus.TryUnsubscribe<PincodeFailedSignal>(OnPincodeFailed);
            _signalBus.TryUnsubscribe<PincodeInitiateFailedSignal>(OnPincodeInitiateFailed);
            _signalBus.TryUnsubscribe<PincodeInitiateSuccessSignal>(OnPincodeInitiateSuccess);
            base.OnDestroy();
        }

        /// <summary>
        /// Switches to entry mode and clears the success flag, so the code must be validated again
        /// before the button can load the scene.
        /// </summary>
        private void OnEnterButton()
        {
            DisableSelectMenu();
            
            _enterContainer.gameObject.SetActive(true);
            _useButton.gameObject.SetActive(true);
            
            _descriptionText.Key = DescriptionKey;
            
            SetActiveButton(false, AcceptButtonKey);

            _pincodeSucceed = false;
        }

        /// <summary>
        /// Generate mode shows only the empty sync panel. OnPincodeInitiateSuccess then reveals the
        /// generated code, or OnPincodeInitiateFailed returns to the select menu.
        /// </summary>
        private void OnGenerateButton()
        {
            DisableSelectMenu();
            
            _pincodeService.Initiate();
        }

        /// <summary>
        /// Hides the select menu and both mode panels and shows the sync panel; each caller then
        /// enables the panel it needs.
        /// </summary>
        private void DisableSelectMenu()
        {
            _syncContainer.gameObject.SetActive(true);
            _buttonContainer.gameObject.SetActive(false);
            _enterContainer.gameObject.SetActive(false);
            _generateContainer.gameObject.SetActive(false);
        }

        /// <summary>
        /// After a success the same button acts as OK. Otherwise it shows a loading icon, sends the
        /// typed code and locks both input and button until a result signal arrives.
        /// </summary>
        private void OnUseCode()
        {
            if (_pincodeSucceed)
            {
                _sceneLoader.LoadScene("Loading");
                return;
            }

            _checkIcon.gameObject.SetActive(true);
            _checkIcon.sprite = _iconFactory.CreateIcon("UI/IconsUI/icon_input_loading");
            
            _pincodeService.Use(_codeInputField.text);
            _codeInputField.interactable = false;
            
            SetActiveButton(false, AcceptButtonKey);
        }

        /// <summary>
        /// The input is unlocked again here, but the success flag stays set until OnEnterButton, so
        /// pressing the button still loads the scene.
        /// </summary>
        private void OnPincodeSuccess(PincodeSuccessSignal pincodeSuccessSignal)
        {
            _lobbyProfileModel.AccountId.Value = pincodeSuccessSignal.AccountId;
            _lobbyProfileModel.CharacterId.Value = pincodeSuccessSignal.CharacterId;
            _lobbyProfileModel.Secret.Value = pincodeSuccessSignal.Secrete;
            
            SetActiveButton(true, OkButtonKey);
            
            _codeInputField.interactable = true;
            _descriptionText.Key = SuccessKey;
            _descriptionText.Text.color = _successColor;
            _descriptionText.UpdateValue();
            
            _checkIcon.sprite = _iconFactory.CreateIcon("UI/IconsUI/icon_check");

            _pincodeSucceed = true;
        }

        /// <summary>
        /// The use button stays disabled here; OnInputValueChanged turns it back on once the user
        /// edits the code.
        /// </summary>
        private void OnPincodeFailed()
        {
            _checkIcon.sprite = _iconFactory.CreateIcon("UI/IconsUI/icon_warning");
            _descriptionText.Key = ValidationErrorKey;
            _descriptionText.Text.color = _failedColor;
            _descriptionText.UpdateValue();
            
            _codeInputField.interactable = true;
            
            SetActiveButton(false, AcceptButtonKey);
        }

        /// <summary>
        /// Every edit hides the status icon. A disabled button is enabled by the first edit, even
        /// one that empties the field. Only an empty field with an already enabled button disables
        /// it. Example: after a failure the button is off; typing "A" enables it and deleting "A"
        /// disables it again.
        /// </summary>
        private void OnInputValueChanged(string value)
        {
            _checkIcon.gameObject.SetActive(false);

            if (_useButton.interactable == false)
            {
                SetActiveButton(true, AcceptButtonKey);
                return;
            }

            if (value.Length == 0)
                SetActiveButton(false, AcceptButtonKey);
        }

        /// <summary>
        /// The sprite changes only when interactability actually changes, while the label is looked
        /// up from the localization manager with the given key on every call.
        /// </summary>
        private void SetActiveButton(bool active, string key)
        {
            if (_useButton.interactable != active)
            {
                _useButton.interactable = active;
                _useButtonBackground.sprite = active ? _activeButtonSprite : _unactiveButtonSprite;
            }

            _useButtonText.text = LanguageManager.Instance.GetTextValue(key);
        }

        /// <summary>
        /// In generate mode the generated code is displayed and the use button is hidden.
        /// </summary>
        private void OnPincodeInitiateSuccess(PincodeInitiateSuccessSignal pincodeInitiateSuccessSignal)
        {
            _generateContainer.gameObject.SetActive(true);
            _pincodeText.text = pincodeInitiateSuccessSignal.Pincode;
            _useButton.gameObject.SetActive(false);
            _descriptionText.Key = GenerateDescriptionKey;
            _descriptionText.UpdateValue();
        }
        
        /// <summary>
        /// Returns from the sync panel to the select menu.
        /// </summary>
        private void OnPincodeInitiateFailed()
        {
            _syncContainer.gameObject.SetActive(false);
            _buttonContainer.gameObject.SetActive(true);
        }
    }
}
