/*
 * Holds the access token as a reactive string that starts empty; the constructor is marked for
 * Zenject injection.
 */
using UniRx;
using Zenject;

namespace NORLAVEX.Lobby.Profile
{
    public class Token : IToken
    {
        [Inject]
        public Token()
        {
            AccessToken = new ReactiveProperty<string>(string.Empty);
        }

        #region Implementation of IToken
        public ReactiveProperty<string> AccessToken { get; }

        #endregion
    }
}
