namespace Braredex.Tracker.Client.Dto
{
    /// <summary>
    /// The tracked user an update is about; the game only hands it on.
    /// </summary>
    public sealed class TrackerUserDto
    {
    }
}
