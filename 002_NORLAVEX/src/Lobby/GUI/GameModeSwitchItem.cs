/*
 * Shows one game mode in the lobby: Show saves it as the chosen mode, then fades its images and
 * text in while sliding it to its local origin; Hide fades them out, slides it away, then
 * deactivates it.
 */
using DG.Tweening;
using Design.Model.Enums;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.GUI
{
    public class GameModeSwitchItem : MonoBehaviour
    {
        private const float AnimationTime = 0.1f;

        [UsedImplicitly]
        [SerializeField]
        private GameMode _gameMode;

        [UsedImplicitly]
        [SerializeField]
        private Image[] _images;

        [UsedImplicitly]
        [SerializeField]
        private TextMeshProUGUI _text;

        public GameMode GameMode => _gameMode;

        public void Show()
        {
            // The last item shown becomes the stored choice under the "GameMode" key.
            PlayerPrefs.SetInt("GameMode", (int)_gameMode);
            PlayerPrefs.Save();

            gameObject.SetActive(true);
            for (int i = 0; i < _images.Length; i++)
            {
                // Killing running tweens first stops an unfinished fade from fighting the new one.
                _images[i].DOKill();
                _images[i].DOFade(1f, AnimationTime);
            }
            _text.DOKill();
            _text.DOFade(1f, AnimationTime);

            transform.DOKill();
            transform.DOLocalMove(Vector3.zero, AnimationTime);
        }

        public void Hide(Vector3 position)
        {
            for (int i = 0; i < _images.Length; i++)
            {
                _images[i].DOKill();
                _images[i].DOFade(0f, AnimationTime);
            }
            _text.DOKill();
            _text.DOFade(0f, AnimationTime);

            transform.DOKill();
            // Deactivation runs only when the move completes, so a Show that kills this tween
            // keeps the object active.
            transform.DOLocalMove(position, AnimationTime).OnComplete(Hide);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
