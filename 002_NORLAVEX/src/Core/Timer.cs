using System;

namespace NORLAVEX.Core
{
    /// <summary>
    /// Counts seconds on the update ticks while enabled and raises Elapsed once Interval has
    /// passed, then stops. Start begins again from zero; Stop halts without raising; Finish raises
    /// Elapsed at once if the timer is running.
    /// </summary>
    public sealed class Timer : ITimer
    {
        private readonly IUpdateSubscriber _updateSubscriber;

        public Timer(IUpdateSubscriber updateSubscriber)
        {
            _updateSubscriber = updateSubscriber;
        }

        public event Action Elapsed;

        public bool Enabled { get; private set; }

        public float Interval { get; set; }

        public float ElapsedTime { get; private set; }

        public float Progress => Interval > 0f ? System.Math.Min(ElapsedTime / Interval, 1f) : 1f;

        public void Initialize()
        {
            _updateSubscriber.UpdateEvent += OnUpdate;
        }

        public void Start()
        {
            ElapsedTime = 0f;
            Enabled = true;
        }

        public void Stop()
        {
            Enabled = false;
        }

        public void Finish()
        {
            if (!Enabled)
            {
                return;
            }

            ElapsedTime = Interval;
            Enabled = false;
            Elapsed?.Invoke();
        }

        public void Dispose()
        {
            Enabled = false;
            _updateSubscriber.UpdateEvent -= OnUpdate;
        }

        private void OnUpdate(float deltaTime)
        {
            if (!Enabled)
            {
                return;
            }

            ElapsedTime += deltaTime;
            if (ElapsedTime >= Interval)
            {
                Finish();
            }
        }
    }
}
