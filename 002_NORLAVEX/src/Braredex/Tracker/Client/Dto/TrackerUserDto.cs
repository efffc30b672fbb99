namespace Braredex.Tracker.Client.Dto
{
    /// <summary>
    /// The tracked user an update is about: the game's account id. The game only hands it on.
    /// </summary>
    public sealed class TrackerUserDto
    {
        public string Id { get; set; }
    }
}
