/*
 * Swaps the lobby background sprite according to which screen-layer view opens, listening to
 * OpenViewSignal from Start until OnDestroy. The workshop and shop each use their own sprite and
 * other screens use the lobby sprite. Each swap fades the image to the transition color, changes
 * the sprite on completion, then fades back to white. Screens other than the lobby and workshop
 * also reset the character's rotation.
 */
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Screens.Character;
using NORLAVEX.Lobby.Screens.Shop;
using NORLAVEX.Lobby.Screens.Workshop;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.UI.Screens
{
    [RequireComponent(typeof(AspectRatioFitter))]
    public class LobbyBackgroundPresenter : MonoBehaviour
    {
        public const float ChangeBackColorTime = 0.2f;

        [Inject] [UsedImplicitly]
        private readonly SignalBus _signalBus;

        [Inject]
        private LobbyCharacterPresenter _characterPresenter;

        [UsedImplicitly]
        [SerializeField]
        private Image _backgroundImage;

        [UsedImplicitly]
        [SerializeField]
        private Sprite _lobbySprite;

        [UsedImplicitly]
        [SerializeField]
        private Sprite _outfitSprite;

        [UsedImplicitly]
        [SerializeField]
        private Sprite _storeSprite;

        [UsedImplicitly]
        [SerializeField]
        private Color _transitionColor;

        /// <summary>
        /// True while the workshop or shop sprite is in use; a swap runs only when this flag
        /// changes, so moving straight between the workshop and shop keeps the current sprite.
        /// </summary>
        private bool _isOutfitBack;

        [UsedImplicitly]
        private void Start()
        {
            _signalBus.Subscribe<OpenViewSignal>(OnOpenViewListener);
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            // TryUnsubscribe does not fail when the subscription is missing, e.g. when the object
            // is destroyed before Start ran.
            _signalBus.TryUnsubscribe<OpenViewSignal>(OnOpenViewListener);
        }

        private void OnOpenViewListener(OpenViewSignal openViewSignal)
        {
            if (openViewSignal.ViewLayer != ViewLayers.ScreenLayer) return;

            if ((openViewSignal.Type != typeof(LobbyPresenter))
                && (openViewSignal.Type != typeof(WorkshopPresenter)))
            {
                _characterPresenter.CharacterRotation.RestoreRotation();
            }

            if (openViewSignal.Type == typeof(WorkshopPresenter))
            {

                if (!_isOutfitBack)
                {
                    // Each transition takes 0.4 seconds in all: 0.2 to the transition color, then
                    // 0.2 back to white after the sprite changes.
                    _backgroundImage.DOColor(_transitionColor, ChangeBackColorTime).OnComplete(() =>
                    {
                        _backgroundImage.sprite = _outfitSprite;
                        _backgroundImage.DOColor(Color.white, ChangeBackColorTime);
                    });
                }

                _isOutfitBack = true;
            }
            else if (openViewSignal.Type == typeof(ShopPresenter))
            {
                if (!_isOutfitBack)
                {
                    _backgroundImage.DOColor(_transitionColor, ChangeBackColorTime).OnComplete(() =>
                    {
                        _backgroundImage.sprite = _storeSprite;
                        _backgroundImage.DOColor(Color.white, ChangeBackColorTime);
                    });
                }

                _isOutfitBack = true;
            }
            else
            {
                if (_isOutfitBack)
                {
                    // Cleared before the tween starts, so another non-shop screen opening mid-fade
                    // does not start a second transition.
                    _isOutfitBack = false;
                    _backgroundImage.DOColor(_transitionColor, ChangeBackColorTime).OnComplete(() =>
                    {
                        _backgroundImage.sprite = _lobbySprite;
                        _backgroundImage.DOColor(Color.white, ChangeBackColorTime);
                    });
                }
            }

        }
    }
}
