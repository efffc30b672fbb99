/*
 * Holds the current connection quality and raises ChangeStateEvent with the new value only when an
 * assignment actually changes it.
 */
using System;

namespace NORLAVEX.Lobby.Popups
{
    public class BadInternetModel
    {
        private ConnectionQuality _connectionQuality;
        public ConnectionQuality ConnectionQuality
        {
            set
            {
                // Assigning the same quality again does nothing, so listeners never get a repeated
                // notification.
                if (value != _connectionQuality)
                {
                    _connectionQuality = value;
                    ChangeStateEvent?.Invoke(_connectionQuality);
                }
            }
            get { return _connectionQuality; }
        }
        public event Action<ConnectionQuality> ChangeStateEvent;
    }
}
