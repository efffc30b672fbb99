namespace NORLAVEX.Lobby.Mailbox.Domain
{
    /// <summary>
    /// A mail of a design message that the server sent the player.
    /// </summary>
    public sealed class ServiceMail : RewardMail
    {
        public ServiceMail(string id) : base(id)
        {
        }
    }
}
