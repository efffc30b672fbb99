/*
 * Shows a context menu with a chosen subset of buttons, placed above or below its anchor by
 * flipping the bounds pivot. Clicks are forwarded as a Buttons value through ButtonClicked. Click
 * subscriptions are made once in Start and disposed together in OnDestroy.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace NORLAVEX.Lobby.Screens.Workshop.Boosters
{
    public class BoosterContextMenu : MonoBehaviour
    {
        [Flags]
        public enum Buttons
        {
            Use = 1 << 0,
            TakeOff = 1 << 1,
            Buy = 1 << 2
        }

        [Serializable] private struct ButtonMapping
        {
            public Buttons Type;
            public Button Button;
        }

        [SerializeField, UsedImplicitly] private RectTransform _boundsRectTransform;
        [SerializeField, UsedImplicitly] private ButtonMapping[] _buttonMappings;

        public RectTransform BoundsRectTransform => _boundsRectTransform;

        private CompositeDisposable _disposable;

        public event Action<Buttons> ButtonClicked;

        public void Show(Buttons buttons, bool top)
        {
            // Pivot y 0 pins the bottom edge so the menu grows upward when top is true; y 1 pins
            // the top edge so it grows downward.
            _boundsRectTransform.pivot = new Vector2(0.5f, top ? 0f : 1f);

            foreach (ButtonMapping buttonMapping in _buttonMappings)
            {
                // A mapping is shown only when all of its flag bits are set; for example, Use|Buy
                // (5) shows the Use and Buy buttons and hides TakeOff.
                bool enabled = (buttons & buttonMapping.Type) == buttonMapping.Type;
                buttonMapping.Button.gameObject.SetActive(enabled);
            }

            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void Start()
        {
            _disposable = new CompositeDisposable();
            foreach (ButtonMapping buttonMapping in _buttonMappings)
            {
                buttonMapping.Button.OnClickAsObservable().Subscribe(_ =>
                {
                    // Each iteration captures its own mapping, so every button reports its own
                    // Type.
                    ButtonClickHandler(buttonMapping.Type);
                }).AddTo(_disposable);
            }
        }

        private void OnDestroy()
        {
            _disposable.Dispose();
        }

        private void ButtonClickHandler(Buttons button)
        {
            ButtonClicked?.Invoke(button);
        }
    }
}
