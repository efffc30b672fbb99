using Braredex.Tracker.Client.Dto;

namespace Braredex.Tracker.Client
{
    /// <summary>
    /// Reports changes of a tracked user to the tracker service.
    /// </summary>
    public interface ITrackerClient
    {
        void TrackUserUpdated(TrackerUserUpdatedDto userUpdatedDto);

        /// <summary>
        /// Reports the deposits carried by the update.
        /// </summary>
        void TrackUserDeposit(TrackerUserUpdatedDto userUpdatedDto);
    }
}
