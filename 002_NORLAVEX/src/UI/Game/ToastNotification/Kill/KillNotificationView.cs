/*
 * Shows a kill toast by fading its text and background in over one second, holding for two
 * seconds, then fading both out and deactivating the object. ApplyNotification starts the fade-in,
 * and the background tween's completion chains the fade-out, whose completion hides the object.
 */
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.UI.Game.ToastNotification.Domain;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace NORLAVEX.UI.Game.ToastNotification.Kill
{
    public class KillNotificationView : MonoBehaviour
    {
        private const float Delay = 2f;
        private const float Duration = 1f;

        [UsedImplicitly, SerializeField] private TextMeshProUGUI _notificationText;
        [UsedImplicitly, SerializeField] private Image _backgroundImage;

        public void ApplyNotification(IToastNotification notification)
        {
            // Moving to last sibling draws this toast above its siblings under the same parent.
            transform.SetAsLastSibling();
            gameObject.SetActive(true);

            _notificationText.DOFade(1f, Duration);
            // Only the background tween drives the chain; the text tween runs alongside with the
            // same duration.
            _backgroundImage.DOFade(1f, Duration).OnComplete(OnCompleteShow);

            _notificationText.text = notification.Text;
            _notificationText.color = notification.Color;
        }

        private void OnCompleteShow()
        {
            _notificationText.DOFade(0f, Duration).SetDelay(Delay);
            // OnCompleteHide fires 2 + 1 = 3 seconds after the fade-in completes.
            _backgroundImage.DOFade(0f, Duration).SetDelay(Delay).OnComplete(OnCompleteHide);
        }

        private void OnCompleteHide()
        {
            gameObject.SetActive(false);
        }

        private void Start()
        {
            gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            // Killing the tweens stops their callbacks from running on a destroyed object.
            _notificationText.DOKill();
            _backgroundImage.DOKill();
        }
    }
}
