/*
 * Lets the player choose between keeping the current profile and loading a character linked
 * through Facebook. OnInit fills the name, level and wallet texts from the character in Data,
 * formats the localized info text, and requests the Facebook profile picture asynchronously. The
 * current button calls the Facebook service's Override and closes the popup. The load button
 * stores the linked character's ids and secret in the profile model, then reloads through the
 * Loading scene. Button listeners follow the OnEnable and OnDisable cycle.
 */
using Facebook.Unity;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Popups.Facebook.Domain;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Services;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Popups.Facebook
{
    public sealed class FacebookSynchronizationPresenter : WindowPresenter<FacebookSynchronizationModel>
    {
        [Inject]
        private IFacebookService _facebookService;

        [Inject]
        private ILobbyProfileModel _lobbyProfileModel;

        [Inject]
        private ZenjectSceneLoader _sceneLoader;

        private Button _currnetButton;
        private Button _loadButton;

        private TextMeshProUGUI _nameText;
        private TextMeshProUGUI _infoText;

        private TextMeshProUGUI _levelText;
        private TextMeshProUGUI _softCurrencyText;
        private TextMeshProUGUI _hardCurrencyText;
        private Image _profilePicture;

        public override void BindComponents()
        {
            base.BindComponents();

            BindComponent("CurrentButton", out _currnetButton);
            BindComponent("LoadButton", out _loadButton);
            BindComponent("NameText", out _nameText);
            BindComponent("InfoText", out _infoText);
            BindComponent("ProfileContainer/ProfileInfo/LevelText", out _levelText);
            BindComponent("ProfileContainer/ProfileInfo/SoftText", out _softCurrencyText);
            BindComponent("ProfileContainer/ProfileInfo/HardText", out _hardCurrencyText);
            BindComponent("ProfileContainer/IconImage", out _profilePicture);
        }

        protected override void OnInit()
        {
            base.OnInit();

            // Data.CharacterInfo and its Character must be set before the popup initialises,
            // because their fields are read directly.
            CharacterLight character = Data.CharacterInfo.Character;

            //Char info
            _nameText.text = character.Name;
            _levelText.text = character.Level.ToString();
            _softCurrencyText.text = character.CharacterWallet.Soft.ToString();
            _hardCurrencyText.text = character.CharacterWallet.Hard.ToString();

            string infoText = SmartLocalization.LanguageManager.Instance.GetTextValue("Lobby.FacebookSynchronizationPopup.InfoText");

            // The localized template receives the character name for both its first and second
            // placeholders.
            _infoText.text = string.Format(infoText, character.Name, character.Name);

            //FB PROFILE IMAGE
            FB.API("me/picture?type=square&height=128&width=128", HttpMethod.GET, GetFacebookPicture);
            
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Listeners are added on each enable and removed on each disable, so repeated enables
            // do not stack duplicate handlers.
            _currnetButton.onClick.AddListener(OnCurrent);
            _loadButton.onClick.AddListener(OnLoad);
        }

        protected override void OnDisable()
        {
            _currnetButton.onClick.RemoveListener(OnCurrent);
            _loadButton.onClick.RemoveListener(OnLoad);

            base.OnDisable();
        }

        private void OnCurrent()
        {
            _facebookService.Override();
            Close();
        }

        private void OnLoad()
        {
            // The profile model is updated before the scene load so that the Loading scene starts
            // with the linked character's credentials.
            _lobbyProfileModel.CharacterId.Value = Data.CharacterId;
            _lobbyProfileModel.AccountId.Value = Data.AccountId;
            _lobbyProfileModel.Secret.Value = Data.Secret;
            _sceneLoader.LoadScene("Loading");
            Close();
        }

        private void GetFacebookPicture(IGraphResult result)
        {
            // A result without a texture leaves the current sprite in place; with a texture, the
            // sprite is built from a 128 by 128 rect with its pivot at the bottom-left corner.
            if(result.Texture != null)
            {
                _profilePicture.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
            }
        }
    }
}
