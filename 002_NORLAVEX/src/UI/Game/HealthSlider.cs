/*
 * Draws a destroyable's health as a slider, a matching background fill and an optional
 * whole-number label. ApplyDestroyable subscribes to both current and maximum health, so a change
 * to either redraws the bar. Those subscriptions are kept in one composite, which Dispose clears
 * and OnDestroy calls. When the bar is set invisible, the object is deactivated and nothing is
 * subscribed.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Battle.Destroyable;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.UI.Game
{
    public class HealthSlider : MonoBehaviour, IHealthSlider, IDisposable
    {
        [UsedImplicitly, SerializeField]
        private Image _fillImage;
        
        [UsedImplicitly, SerializeField]
        private Image _fillImageBackground;
        
        [UsedImplicitly, SerializeField]
        private Slider _healthSlider;

        [SerializeField, UsedImplicitly]
        private TextMeshProUGUI _healthValue;
        
        [SerializeField, UsedImplicitly]
        private CanvasGroup _canvasGroup;

        public CanvasGroup CanvasGroup => _canvasGroup;

        public Transform Transform => transform;

        private IDestroyableController _destroyableController;
        private CompositeDisposable _compositeDisposable = new CompositeDisposable();

        public void ApplyDestroyable(IDestroyableController destroyableController, bool healthbarVisibile, bool parent = true) {
            if (!healthbarVisibile) {
                gameObject.SetActive(false);
                return;
            }
            _destroyableController = destroyableController;
            // A change to maximum health alone redraws with the current value, so the ratio
            // follows a raised or lowered cap.
            _destroyableController.DestroyableModel.Health.AsObservable().Subscribe(OnHealthChanged).AddTo(_compositeDisposable);
            _destroyableController.DestroyableModel.MaxHealth.AsObservable()
                .Subscribe(h =>
                {
                    OnHealthChanged(_destroyableController.DestroyableModel.Health.Value);
                })
                .AddTo(_compositeDisposable);
            // This draws again from current Health, matching what the subscriptions already
            // delivered.
            OnHealthChanged(destroyableController.DestroyableModel.Health.Value);
        }

        public void ApplyHealthColor(Color color) {
        }

        public void Dispose() {
            _compositeDisposable.Clear();
        }

        private void OnDestroy()
        {
            Dispose();
        }

        private void OnHealthChanged(float health)
        {
            // At zero or below the slider object is hidden, and any positive value shows it again,
            // so a revived target gets its bar back.
            if (health <= 0)
            {
                _healthSlider.gameObject.SetActive(false);
            }
            else if (!_healthSlider.gameObject.activeSelf)
            {
                _healthSlider.gameObject.SetActive(true);
            }

            // For example, 50 health out of 200 gives 0.25 for both the slider and the background
            // fill.
            _healthSlider.value = health / _destroyableController.DestroyableModel.MaxHealth.Value;
            _fillImageBackground.fillAmount = _healthSlider.value;
            if (_healthValue != null)
            {
                // F0 rounds to no decimals, so 49.6 reads "50".
                _healthValue.text = health.ToString("F0");
            }
        }
    }
}
