/*
 * Builds each Timer on the update subscriber given to the constructor and initializes it before
 * returning, so callers receive a ready timer.
 */
using NORLAVEX.Core;

namespace NORLAVEX.Factory
{
    public class TimerFactory : ITimerFactory
    {
        private readonly IUpdateSubscriber _updateSubscriber;


        public TimerFactory(IUpdateSubscriber updateSubscriber)
        {
            _updateSubscriber = updateSubscriber;
        }

        public ITimer Create()
        {
            var timer = new Timer(_updateSubscriber);
            timer.Initialize();
            return timer;
        }
    }
}
