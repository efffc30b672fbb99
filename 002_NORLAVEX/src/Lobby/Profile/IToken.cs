using UniRx;

namespace NORLAVEX.Lobby.Profile
{
    /// <summary>
    /// Token used for REST requests only.
    /// </summary>
    public interface IToken
    {
        /// <remarks> REST only </remarks>
        ReactiveProperty<string> AccessToken { get; }
    }
}
