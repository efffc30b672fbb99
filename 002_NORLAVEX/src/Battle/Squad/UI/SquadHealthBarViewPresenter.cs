/*
 * Health bar for one squad member, with a name label, a colored marker, a slider and background
 * fill bound from child objects, and an arrow that marks one chosen player. ApplyDestroyable ties
 * it to a destroyable model through UniRx subscriptions held in a CompositeDisposable, and each
 * new call drops the previous model's subscriptions. BindComponents must run before
 * ApplyDestroyable, because the name, marker and slider are used there. Every health update shows
 * the bar and sets the slider to health divided by max health.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Squad.Model;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Battle.Squad.UI
{
    public class SquadHealthBarViewPresenter : ViewPresenter, IDisposable
    {
        [UsedImplicitly]
        [SerializeField]
        private GameObject _arrow;

        [UsedImplicitly]
        [SerializeField]
        private Sprite _blueMarker;
        [UsedImplicitly]
        [SerializeField]
        private Sprite _magentaMarker;
        [UsedImplicitly]
        [SerializeField]
        private Sprite _redMarker;

        private TextMeshProUGUI _name;
        private Image _markerImage;
        private CanvasGroup _canvasGroup;
        private Image _fillImage;
        private Image _fillImageBackground;
        private Slider _healthSlider;
        private IDestroyableModel _destroyableModel;
        private CompositeDisposable _compositeDisposable;
        private int _playerId;

        /// <summary>
        /// Without a model the divisor is 1, so the given health is used directly as the fraction.
        /// </summary>
        private float MaxHealth => _destroyableModel?.MaxHealth.Value ?? 1f;

        public void ApplyDestroyable(IDestroyableModel destroyableModel, int playerId, TeamMemberColor color, string unitName)
        {
            // Disposing first stops updates from a previously applied model from reaching this bar
            // after it is reassigned.
            _compositeDisposable?.Dispose();
            _compositeDisposable = new CompositeDisposable();                        
            
            _destroyableModel = destroyableModel;
            _playerId = playerId;
            InitNameColor(unitName, color);

            if (_destroyableModel != null)
            {
                _destroyableModel.Health.AsObservable().Subscribe(OnHealthChanged).AddTo(_compositeDisposable);
                // A change to max health recomputes the ratio from current health, so the bar
                // stays right when only the maximum moves.
                _destroyableModel.MaxHealth.AsObservable().Subscribe(h =>
                    {
                        OnHealthChanged(_destroyableModel.Health.Value);
                    })
                    .AddTo(_compositeDisposable);
                // Explicit refresh so the bar shows the current values right after binding.
                OnHealthChanged(_destroyableModel.Health.Value);
            }
            else
            {
                // With no model the bar is shown as empty.
                OnHealthChanged(0f);
            }
        }

        public void Dispose()
        {
            _compositeDisposable?.Dispose();
        }

        public override void BindComponents()
        {
            BindComponent("Name", out _name);
            BindComponent("Marker", out _markerImage);
            // The canvas group comes from the HealthSlider node, while the slider itself is its
            // child.
            BindComponent("HealthSlider", out _canvasGroup);
            BindComponent("HealthSlider/Slider", out _healthSlider);
            BindComponent("HealthSlider/Slider/FillArea/Fill", out _fillImage);
            BindComponent("HealthSlider/Slider/FillArea/Background", out _fillImageBackground);
        }

        public void InitNameColor(string playerName, TeamMemberColor color)
        {
            _name.text = playerName;
            switch (color)
            {
                case TeamMemberColor.Blue:
                    _markerImage.sprite = _blueMarker;
                    break;
                case TeamMemberColor.Magenta:
                    _markerImage.sprite = _magentaMarker;
                    break;
                case TeamMemberColor.Red:
                    _markerImage.sprite = _redMarker;
                    break;
            }
        }

        public void CheckCurrentUser(int playerId)
        {
            // The arrow shows only when the given id equals the player id stored by
            // ApplyDestroyable.
            _arrow .gameObject.SetActive(_playerId == playerId);
        }

        protected override void OnDestroy()
        {
            Dispose();
        }

        private void OnHealthChanged(float health)
        {
            // Any health update, including zero, activates the bar, so a hidden bar reappears on
            // its next update.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            // For example, health 30 with max 120 gives 0.25, and the background fill copies the
            // slider value after the Slider applies its own range.
            _healthSlider.value = health / MaxHealth;
            _fillImageBackground.fillAmount = _healthSlider.value;
        }
    }
}
