/*
 * Counts real playing time across runs and announces it once a minute. Initialize loads the saved
 * total from PlayerPrefs and starts a repeating 60-second timer. Each tick adds the real time
 * elapsed since the previous tick, fires a TimeInGameSignal with the total in whole minutes and
 * saves the total. Dispose saves once more and stops the timer.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Lobby.Signals;
using UniRx;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Statistics
{
    public sealed class TimeTracker : IInitializable, IDisposable
    {
        private const string TotalTimeKey = "TotalTime";

        [Inject, UsedImplicitly]
        private SignalBus _signalBus;
        
        private CompositeDisposable _disposable;

        private TimeSpan _totalTime;
        private float _prevTime;

        public void Initialize()
        {
            _disposable = new CompositeDisposable();
            // This is the baseline for the first tick; each Update measures its interval from the
            // last mark.
            _prevTime = Time.realtimeSinceStartup;

            Load();
            
            Observable.Timer(TimeSpan.FromSeconds(60))
                .Repeat()
                .Subscribe(t => Update())
                .AddTo(_disposable);
        }

        public void Dispose()
        {
            Save();
            
            _disposable.Dispose();
        }

        private void Update()
        {
            // Example: marks at 120.0 and 180.5 seconds add 60.5 seconds to the total.
            _totalTime = _totalTime.Add(TimeSpan.FromSeconds(Time.realtimeSinceStartup - _prevTime));
            _prevTime = Time.realtimeSinceStartup;
            
            // The cast truncates minutes: a total of 299 seconds is reported as 4.
            _signalBus.Fire(new TimeInGameSignal
            {
                Time = (int)_totalTime.TotalMinutes
            });
            
            Save();
        }

        private void Load()
        {
            // The total is stored as float seconds, and a missing key reads as 0.
            _totalTime = TimeSpan.FromSeconds(PlayerPrefs.GetFloat(TotalTimeKey));
        }

        private void Save()
        {
            PlayerPrefs.SetFloat(TotalTimeKey, (float)_totalTime.TotalSeconds);
        }
    }
}
