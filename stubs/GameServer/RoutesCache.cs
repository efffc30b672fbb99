// Stand-in for the game's server: the client cache, whole numbers the client keeps on the server under its
// own keys (the analytics counters: battles finished, daily rewards taken...). Kept per account, in memory;
// a key never set reads as 0.
using System.Collections.Generic;

namespace GameServer
{
    public static class RoutesCache
    {
        private static readonly Dictionary<string, Dictionary<string, int>> Values = new Dictionary<string, Dictionary<string, int>>();

        [Route("GET", "client/cache/int")]
        private static object GetInt(Request request)
        {
            int value;
            Cache(request.RequireAccount()).TryGetValue(Key(request), out value);
            return new {Value = value};
        }

        [Route("POST", "client/cache/int")]
        private static object SetInt(Request request)
        {
            int value;
            if (!request.Query.ContainsKey("value") || !int.TryParse(request.Query["value"], out value))
            {
                throw new HttpError(400, 0, "No whole number value");
            }

            Cache(request.RequireAccount())[Key(request)] = value;
            return null;
        }

        /// <summary>
        /// The value the account keeps under the key, 0 when it keeps none.
        /// </summary>
        public static int GetInt(Account account, string key)
        {
            int value;
            Cache(account).TryGetValue(key, out value);
            return value;
        }

        private static string Key(Request request)
        {
            string key;
            if (!request.Query.TryGetValue("key", out key) || string.IsNullOrEmpty(key))
            {
                throw new HttpError(400, 0, "No key");
            }

            return key;
        }

        private static Dictionary<string, int> Cache(Account account)
        {
            lock (Values)
            {
                Dictionary<string, int> cache;
                if (!Values.TryGetValue(account.Id, out cache))
                {
                    Values[account.Id] = cache = new Dictionary<string, int>();
                }

                return cache;
            }
        }
    }
}
