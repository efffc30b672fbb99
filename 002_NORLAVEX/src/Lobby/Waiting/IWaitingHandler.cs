namespace NORLAVEX.Lobby.Waiting
{
    /// <summary>
    /// The waiting overlay shown while a request runs; each Show needs its own Hide.
    /// </summary>
    public interface IWaitingHandler
    {
        void Show();

        void Hide();
    }
}
