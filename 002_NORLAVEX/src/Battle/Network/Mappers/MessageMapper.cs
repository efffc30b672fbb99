using System;

namespace NORLAVEX.Battle.Network.Mappers
{
    /// <summary>
    /// Owns a set of message handlers: subscribes them on creation (Init or Subscribe from the
    /// subclass constructor) and unsubscribes them on Dispose.
    /// </summary>
    public abstract class MessageMapper : IDisposable
    {
        protected void Init()
        {
            Subscribe();
        }

        public void Dispose()
        {
            Unsubscribe();
        }

        protected abstract void Subscribe();

        protected abstract void Unsubscribe();
    }
}
