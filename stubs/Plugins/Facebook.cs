// Stand-in for Facebook.Unity (Facebook SDK for Unity): nobody is logged in, so a Graph API call
// answers at once with an empty result (no picture).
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
    }

    public delegate void FacebookDelegate<T>(T result);

    public static class FB
    {
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            callback?.Invoke(new GraphResult());
        }

        private sealed class GraphResult : IGraphResult
        {
            public Texture2D Texture => null;
        }
    }
}
