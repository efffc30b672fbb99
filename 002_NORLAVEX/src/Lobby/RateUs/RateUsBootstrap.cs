/*
 * Decides when to show the rate-us popup. It tracks the rated status, takes the place from the
 * first battle-result mail in each mailbox update, and runs its check on each reward-taken signal.
 * Places above 5 walk ordered design steps that need enough play time or wall-clock time since the
 * last show. Places up to 5 need only 24 hours. Each show records both clocks, then opens or
 * queues the popup.
 */
using System;
using System.Linq;
using Design.Model.Enums;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Mailbox.Domain;
using NORLAVEX.Lobby.Popups.RateUs;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using UniRx;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.RateUs
{
    public class RateUsBootstrap : IInitializable, IDisposable
    {
        /// <summary>
        /// These PlayerPrefs keys hold the index of the next step, the play time at the last show,
        /// and the Unix seconds of the last show.
        /// </summary>
        private const string NextRateUsStepKey = "NextRateUsStep";
        private const string PrevRateUsGameTimeKey = "PrevRateUsGameTime";
        private const string PrevRateUsGlobalTimeKey = "PrevRateUsGlobalTime";
        private readonly IRateUsService _rateUsService;
        private readonly IRateUsModel _rateUsModel;
        private readonly IDesignSnapshot _designSnapshot;
        private readonly IPlaytimeTracker _playtimeTracker;
        [Inject, UsedImplicitly] private readonly ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private readonly ViewManager _viewManager;
        [Inject, UsedImplicitly] private readonly IMailboxService _mailboxService;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;
        
        private IDisposable _statusSubscription;
        
        private readonly TimeSpan _minGlobalTimeShowInterval = TimeSpan.FromHours(24);
        
        /// <summary>
        /// Null until a status arrives, and Check does nothing while it is null or true.
        /// </summary>
        private bool? _rated;
        /// <summary>
        /// Set by mail updates and cleared by Check, so each captured place is evaluated at most
        /// once.
        /// </summary>
        private int? _place;

        public RateUsBootstrap(
            IRateUsService rateUsService,
            IRateUsModel rateUsModel,
            IDesignSnapshot designSnapshot,
            IPlaytimeTracker playtimeTracker
        )
        {
            _rateUsService = rateUsService;
            _rateUsModel = rateUsModel;
            _designSnapshot = designSnapshot;
            _playtimeTracker = playtimeTracker;
        }

        public void Initialize()
        {
            _statusSubscription = _rateUsModel.Rated.Subscribe(OnStatusChanged);
            _signalBus.Subscribe<RewardTakenSignal>(OnRewardTaken);
            _signalBus.Subscribe<MailUpdatedSignal>(OnMailUpdated);
            GetStatus();
            _mailboxService.GetMails();
        }
        
        public void Dispose()
        {
            _statusSubscription?.Dispose();
            _statusSubscription = null;
        }

        private void GetStatus()
        {
            // With no platform in the build info no status request is made, so _rated can stay
            // null and Check shows nothing.
            Design.Model.Enums.Platform? platform = Build.BuildInfo.Load().Platform;
            if (platform != null)
            {
                _rateUsService.GetStatus(platform.Value);
            }
            else
            {
                LogService.Warning(this, "can't check rate us status: undefined platform");
            }
        }

        private void OnStatusChanged(bool? rated)
        {
            _rated = rated;
        }

        private void Check()
        {
            if (_rated == null || _rated.Value) return;
            if (_place == null) return;
            var place = _place.Value;
            // The place is consumed before any test, so a failed check does not retry the same
            // result on the next reward.
            _place = null;
            if (place > 5)
            {
                var nextRateUsStep = PlayerPrefs.GetInt(NextRateUsStepKey, 0);
                var steps = _designSnapshot.RateUsSettings.Steps;
                // Once every step has been used, the prompt no longer shows for places above 5.
                if (nextRateUsStep >= steps.Count) return;
                // Steps are sorted by Order and the saved value picks by position, so a saved 1
                // tests the second step.
                var prevRateUsStep = steps.OrderBy(s => s.Order).ElementAt(nextRateUsStep);
                bool checkPassed;
                switch (prevRateUsStep.Type)
                {
                    case RateUsStepType.GameTime:
                        // With a 1800-second period, play time 5000 and last-show play time 3500,
                        // the gap is 1500 and the check fails.
                        checkPassed = _playtimeTracker.Playtime - PlayerPrefs.GetFloat(PrevRateUsGameTimeKey, 0f) >=
                                      prevRateUsStep.Period.TotalSeconds;
                        break;
                    case RateUsStepType.Global:
                        // Without a recorded show time, this interval counts from the first app
                        // start.
                        checkPassed = DateTimeOffset.UtcNow - GetPrevShowGlobalTime() > prevRateUsStep.Period;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                if (!checkPassed) return;
                PlayerPrefs.SetInt(NextRateUsStepKey, nextRateUsStep + 1);
            }
            else
            {
                if (DateTimeOffset.UtcNow - GetPrevShowGlobalTime() < _minGlobalTimeShowInterval) return;
            }

            // Both clocks are stored before opening the popup, so the next intervals count from
            // this show.
            PlayerPrefs.SetFloat(PrevRateUsGameTimeKey, _playtimeTracker.Playtime);
            var dateTime = DateTimeOffset.UtcNow;
            var unixTime = dateTime.ToUnixTimeSeconds();
            PlayerPrefs.SetString(PrevRateUsGlobalTimeKey, unixTime.ToString());
            PlayerPrefs.Save();

            var currentPresenter = _viewManager.GetLayerById(ViewLayers.ScreenLayer).CurrentWindow;
            // Opens at once over the lobby screen; elsewhere the popup is queued, and ContainsKey
            // keeps it to a single entry.
            if (currentPresenter is LobbyPresenter)
            {
                _viewFacade.OpenPopup<RateUsPopup>();
            }
            else
            {
                if (!_viewFacade.PopupsQueue.ContainsKey(typeof(RateUsPopup)))
                {
                    _viewFacade.PopupsQueue.Add(typeof(RateUsPopup), null);
                }
            }
        }

        private DateTimeOffset GetPrevShowGlobalTime()
        {
            if (PlayerPrefs.HasKey(PrevRateUsGlobalTimeKey))
            {
                var firstStartDateTimeStr = PlayerPrefs.GetString(PrevRateUsGlobalTimeKey);
                if (long.TryParse(firstStartDateTimeStr, out var firstStartDateTimeUnixTime))
                {
                    try
                    {
                        return DateTimeOffset.FromUnixTimeSeconds(firstStartDateTimeUnixTime);
                    }
                    catch (Exception e)
                    {
                        LogService.Error(this, e.ToString());
                    }
                }
                else
                {
                    LogService.Error(this, $"Can't convert {firstStartDateTimeStr} to long");
                }
            }

            // A missing or unreadable value falls back to the tracker's first start time.
            return _playtimeTracker.FirstStartDateTime;
        }

        private void OnRewardTaken()
        {
            Check();
        }

        private void OnMailUpdated(MailUpdatedSignal mailUpdatedSignal)
        {
            // Only the first battle-result mail is used, and without one _place keeps its earlier
            // value.
            foreach (var mail in mailUpdatedSignal.MailModels)
            {
                if (mail is BattlerResultMail battlerResultMail)
                {
                    _place = battlerResultMail.Place;
                    break;
                }
            }
        }
    }
}
