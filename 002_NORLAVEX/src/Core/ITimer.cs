/*
 * Disposable timer with an interval, elapsed time and progress. It is started, stopped or finished
 * by calls and raises Elapsed.
 */
using System;

namespace NORLAVEX.Core
{
    public interface ITimer : IDisposable
    {
        bool Enabled { get; }

        float Interval { get; set; }

        float ElapsedTime { get; }

        float Progress { get; }

        event Action Elapsed;

        void Start();

        void Stop();

        void Finish();
    }
}
