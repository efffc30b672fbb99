// Stand-in for Facebook.Unity (Facebook SDK for Unity): nobody is logged in, so a login is cancelled and a
// Graph API call answers at once with an empty result (no picture, no data).
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET
    }

    public interface IGraphResult
    {
        Texture2D Texture { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult
    {
        bool Cancelled { get; }
        AccessToken AccessToken { get; }
    }

    public sealed class AccessToken
    {
        public static AccessToken CurrentAccessToken => null;
        public string TokenString { get; }
        public string UserId { get; }
    }

    public delegate void FacebookDelegate<T>(T result);

    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => false;

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Every login ends cancelled with no token; the real SDK shows a login dialog and can
        /// grant one.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            callback?.Invoke(new LoginResult());
        }

        public static void LogOut()
        {
        }

        /// <summary>
        /// Query and method are ignored and no Graph request is sent, unlike the real SDK.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            callback?.Invoke(new GraphResult());
        }

        private sealed class GraphResult : IGraphResult
        {
            public Texture2D Texture => null;
            public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
        }

        private sealed class LoginResult : ILoginResult
        {
            public bool Cancelled => true;
            public AccessToken AccessToken => null;
        }
    }
}
