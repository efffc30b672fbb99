/*
 * Lobby widget that counts down to the next daily bonus and lets the player claim it. A caller
 * seeds the remaining time with ApplyModel. Update then subtracts one second about once per
 * real-time second, and ApplyTime redraws the label, switching to localized ready text in the
 * ready colour once time reaches zero. A click while time remains only plays a sound. Otherwise
 * the bonus service is asked for the bonus, and the reward screen opens when DailyBonusTakenSignal
 * arrives through the subscription made in OnEnable.
 */
using System;
using DG.Tweening;
using JetBrains.Annotations;
using SolmeVex.Audio;
using SmartLocalization;
using NORLAVEX.Battle.Settings;
using NORLAVEX.Core;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Screens.Rewards;
using NORLAVEX.Lobby.Services;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Random = UnityEngine.Random;
using SignalBus = Zenject.SignalBus;

namespace NORLAVEX.Lobby.Screens
{
    public sealed class DailyBonusContainer : ViewPresenter
    {
        /// <summary>
        /// Seconds between countdown ticks, also added to the remaining time when the label is
        /// formatted.
        /// </summary>
        private const float UpdateTime = 1f;

        [Inject]
        [UsedImplicitly]
        private readonly ViewFacade _viewFacade;

        [Inject]
        [UsedImplicitly]
        private readonly IDailyBonusService _dailyBonusService;

        [Inject]
        [UsedImplicitly]
        private readonly SignalBus _signalBus;

        [SerializeField]
        [UsedImplicitly]
        private Color _readyColor;

        [SerializeField]
        [UsedImplicitly]
        private Color _timerColor;

        private Button _button;
        private Image _image;
        private TextMeshProUGUI _timerText;

        /// <summary>
        /// Remaining time until the bonus is ready; the click handler reads it to decide whether
        /// claiming is allowed.
        /// </summary>
        private TimeSpan _currenTimeSpan;

        private float _nextUpdate;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Container/Button", out _button);
            BindComponent("Container/TimerText", out _timerText);
            BindComponent("Container/IconImage", out _image);

            // Starts fully transparent, so the icon and timer stay invisible until Show fades them
            // in.
            Hide();
        }

        public void Hide()
        {
            _image.color = new Color(_image.color.r, _image.color.g, _image.color.b, 0f);
            _timerText.color = new Color(_timerText.color.r, _timerText.color.g, _timerText.color.b, 0f);
        }

        public void Show()
        {
            _image.DOFade(1f, 0.2f);
            _timerText.DOFade(1f, 0.2f);
        }

        public void ApplyModel(TimeSpan timeSpan)
        {
            _currenTimeSpan = timeSpan;
            ApplyTime(_currenTimeSpan);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            _button.onClick.AddListener(OnTakeDailyBonus);
            _signalBus.Subscribe<Signals.DailyBonusTakenSignal>(OnDailyBonusTaken);
        }

        protected override void OnDisable()
        {
            _button.onClick.RemoveListener(OnTakeDailyBonus);
            _signalBus.TryUnsubscribe<Signals.DailyBonusTakenSignal>(OnDailyBonusTaken);

            base.OnDisable();
        }

        [UsedImplicitly]
        private void Update()
        {
            // Uses realtimeSinceStartup, so the countdown keeps wall-clock pace even when
            // Time.timeScale changes.
            if (_nextUpdate > Time.realtimeSinceStartup)
                return;

            _currenTimeSpan = _currenTimeSpan.Subtract(TimeSpan.FromSeconds(1d));
            _nextUpdate = Time.realtimeSinceStartup + UpdateTime;

            ApplyTime(_currenTimeSpan);
        }

        private void ApplyTime(TimeSpan timeSpan)
        {
            if (timeSpan.TotalSeconds <= 0d)
            {
                _timerText.text = LanguageManager.Instance.GetTextValue("Lobby.DailyBonusReady.Button");
                // The current alpha is kept, so swapping the colour does not undo Hide or an
                // ongoing Show fade.
                _timerText.color = new Color(_readyColor.r, _readyColor.g, _readyColor.b, _timerText.color.a);
                return;
            }

            // One second is added for display only: with 4 seconds left, the label is formatted
            // from 5 seconds.
            _timerText.text = timeSpan.Add(TimeSpan.FromSeconds(UpdateTime)).GetFormatedTime();
            _timerText.color = new Color(_timerColor.r, _timerColor.g, _timerColor.b, _timerText.color.a);
        }

        private void OnTakeDailyBonus()
        {
            // Claiming is refused while any time remains; the service is called only at zero or
            // below.
            if (_currenTimeSpan.TotalSeconds > 0d)
            {
                AudioManager.Play("daily_bonus_not_ready");
                return;
            }
                
            _dailyBonusService.TakeDailyBonus();
        }

        private void OnDailyBonusTaken(Signals.DailyBonusTakenSignal dailyBonusTakenSignal)
        {
            _viewFacade.OpenScreen<DailyBonusRewardPresenter>(dailyBonusTakenSignal.RewardInfo, true);
        }
    }
}
