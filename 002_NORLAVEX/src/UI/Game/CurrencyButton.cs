/*
 * Styles a purchase button for a given price. The label's font material shows whether the wallet
 * can afford the price, and the background sprite shows which currency it costs. The Button is
 * looked up lazily and cached, and Awake takes its image. SetPrice relies on that image and on the
 * injected wallet already being set.
 */
using Design.Model.Complex;
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Lobby.Profile;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.UI.Game
{
    [RequireComponent(typeof(Button))]
    public class CurrencyButton : MonoBehaviour
    {
        /// <summary>
        /// The lookup runs on first access only; RequireComponent makes sure a Button exists on
        /// this object.
        /// </summary>
        public Button Button
        {
            get
            {
                if (_button == null)
                {
                    _button = GetComponent<Button>();
                }

                return _button;
            }
        }

        [Inject]
        private readonly IWalletModel _marketService;

        [SerializeField]
        [UsedImplicitly]
        private TextMeshProUGUI _text;

        [SerializeField]
        [UsedImplicitly]
        private Sprite _hardCurrencySprite;

        [SerializeField]
        [UsedImplicitly]
        private Sprite _softCurrencySprite;

        [SerializeField]
        private Material _canBuyMaterial;

        [SerializeField]
        private Material _cantBuyMaterial;

        private Image _buttonBackground;

        private Button _button;

        public void Awake()
        {
            _buttonBackground = Button.image;
        }

        public void SetPrice(Price price)
        {
            var material = _marketService.IsEnoughCurrency(price)
                ? _canBuyMaterial
                : _cantBuyMaterial;
            // A material left unassigned in the inspector keeps whatever material the text already
            // has, rather than clearing it.
            if (material != null)
            {
                _text.fontSharedMaterial = material;
            }

            // Only Currency.Hard gets the hard-currency sprite. Every other currency value falls
            // back to the soft sprite.
            _buttonBackground.sprite = price.Currency == Currency.Hard
                ? _hardCurrencySprite
                : _softCurrencySprite;

            _text.SetPrice(price);
        }
    }
}
