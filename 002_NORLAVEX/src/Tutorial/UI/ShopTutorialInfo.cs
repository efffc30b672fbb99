using System;
using DG.Tweening;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;

namespace NORLAVEX.Tutorial.UI
{
    /// <summary>
    /// The shop tutorial's info panel over the daily deals. Show fades it in and raises OnShow
    /// once it is fully shown; Hide fades it out, or hides it at once when not animated.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class ShopTutorialInfo : ViewPresenter
    {
        private const float FadeTime = 0.3f;

        private CanvasGroup _canvasGroup;

        public event Action OnShow;

        public override void BindComponents()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
        }

        public void Show()
        {
            gameObject.SetActive(true);
            _canvasGroup.DOKill();
            _canvasGroup.alpha = 0f;
            _canvasGroup.DOFade(1f, FadeTime).OnComplete(() => OnShow?.Invoke());
        }

        public void Hide(bool animated)
        {
            _canvasGroup.DOKill();
            if (!animated)
            {
                gameObject.SetActive(false);
                return;
            }

            _canvasGroup.DOFade(0f, FadeTime).OnComplete(() => gameObject.SetActive(false));
        }
    }
}
