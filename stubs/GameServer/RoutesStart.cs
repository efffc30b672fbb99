// Stand-in for the game's server: the start of a session. The endpoints for a platform and client version
// (426 below the minimum version), registration of a new account, and sign-in with its id and secret.
using System;
using System.Linq;

namespace GameServer
{
    public static class RoutesStart
    {
        private static readonly string[] Platforms = {"Android", "Ios"};

        [Route("GET", "metadata/endpoints/{platform}/{version}")]
        private static object Endpoints(Request request)
        {
            if (!Platforms.Contains(request.Path["platform"]))
            {
                throw new HttpError(400, 0, "Unknown platform " + request.Path["platform"]);
            }

            if (Compare(request.Path["version"], request.Server.MinVersion.ToString()) < 0)
            {
                throw new HttpError(426, 0, "Version " + request.Path["version"] + " is below " + request.Server.MinVersion);
            }

            return new {EnvBaseUrl = request.Server.RestBaseUrl, CdnBaseUrl = request.Server.CdnBaseUrl};
        }

        private sealed class RegistrationRequest
        {
            public string ReferralTag { get; set; }
        }

        [Route("POST", "auth/register")]
        private static object Register(Request request)
        {
            var account = request.Server.Accounts.Register(request.Server.Snapshot, request.Json<RegistrationRequest>().ReferralTag);
            return new {AccountId = account.Id, account.CharacterId, account.Secret};
        }

        private sealed class AuthenticationRequest
        {
            public string AccountId { get; set; }
            public string Secret { get; set; }
            public string AdvertisingId { get; set; }
        }

        [Route("POST", "auth/signin")]
        private static object SignIn(Request request)
        {
            var body = request.Json<AuthenticationRequest>();
            var account = request.Server.Accounts.Find(body.AccountId);
            if (account == null || account.Secret != body.Secret)
            {
                throw new HttpError(401, 0, "Unknown account or wrong secret");
            }

            account.AdvertisingId = body.AdvertisingId;
            account.PrevLoginTime = account.LastLoginTime;
            account.LastLoginTime = DateTime.UtcNow;
            account.LastAddress = request.RemoteAddress;
            return new
            {
                AccessToken = request.Server.Accounts.SignIn(account),
                FacebookId = account.FacebookId ?? string.Empty,
                account.CountryCode,
                RealAddress = request.RemoteAddress
            };
        }

        /// <summary>
        /// Compares dotted versions by number, missing parts as 0 ("1.0" equals "1.0.0").
        /// </summary>
        private static int Compare(string left, string right)
        {
            var a = Parts(left);
            var b = Parts(right);
            for (var i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                var difference = (i < a.Length ? a[i] : 0).CompareTo(i < b.Length ? b[i] : 0);
                if (difference != 0)
                {
                    return difference;
                }
            }

            return 0;
        }

        private static int[] Parts(string version)
        {
            int part;
            var parts = version.Split('.');
            if (!parts.All(p => int.TryParse(p, out part)))
            {
                throw new HttpError(400, 0, "Bad version " + version);
            }

            return parts.Select(int.Parse).ToArray();
        }
    }
}
