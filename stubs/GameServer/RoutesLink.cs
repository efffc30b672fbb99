// Stand-in for the game's server: moving an account to another device and rating the game. A pin code started
// on one account (link/initiate) lives ten minutes; completing it on another device (link/complete) hands that
// device the first account's credentials, once. A wrong or expired pin answers 400 with the invalid-token code
// (1001). Reviews are kept per account and platform; a rated platform reports rated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class RoutesLink
    {
        private const int InvalidTokenCode = 1001;
        private static readonly TimeSpan PinLifetime = TimeSpan.FromMinutes(10);
        private static readonly Random Random = new Random();
        private static readonly List<Pin> Pins = new List<Pin>();

        /// <summary>
        /// Reviews by account id and platform.
        /// </summary>
        private static readonly Dictionary<string, RateUsReview> Reviews = new Dictionary<string, RateUsReview>();

        private sealed class Pin
        {
            public string Code;
            public string AccountId;
            public DateTime End;
        }

        public sealed class RateUsReview
        {
            public string Platform { get; set; }
            public int Rating { get; set; }
            public string Message { get; set; }
        }

        private sealed class UsePincodeRequest
        {
            public string Code { get; set; }
        }

        /// <summary>
        /// The review a player left on a platform, null when none.
        /// </summary>
        public static RateUsReview ReviewOf(Account account, string platform)
        {
            RateUsReview review;
            return Reviews.TryGetValue(account.Id + ":" + platform, out review) ? review : null;
        }

        [Route("POST", "link/initiate")]
        private static object Initiate(Request request)
        {
            var account = request.RequireAccount();
            Pins.RemoveAll(p => p.AccountId == account.Id || p.End <= DateTime.UtcNow);
            string code;
            do
            {
                code = Random.Next(1000000).ToString("D6");
            }
            while (Pins.Any(p => p.Code == code));

            Pins.Add(new Pin {Code = code, AccountId = account.Id, End = DateTime.UtcNow + PinLifetime});
            return new {Pincode = code, TimeToFinish = PinLifetime};
        }

        [Route("POST", "link/complete")]
        private static object Complete(Request request)
        {
            var account = request.RequireAccount();
            var code = (request.Json<UsePincodeRequest>().Code ?? string.Empty).Trim();
            var pin = Pins.FirstOrDefault(p => p.Code == code && p.End > DateTime.UtcNow && p.AccountId != account.Id);
            var linked = pin == null ? null : request.Server.Accounts.Find(pin.AccountId);
            if (linked == null)
            {
                throw new HttpError(400, InvalidTokenCode, "Invalid or expired pin code");
            }

            Pins.Remove(pin);
            return new {AccountId = linked.Id, linked.Secret, linked.CharacterId};
        }

        [Route("POST", "rateus/status")]
        private static object RateUsStatus(Request request)
        {
            var account = request.RequireAccount();
            return new {Rated = ReviewOf(account, request.Json<RateUsReview>().Platform) != null};
        }

        [Route("POST", "rateus/review")]
        private static object RateUs(Request request)
        {
            var account = request.RequireAccount();
            var review = request.Json<RateUsReview>();
            if (review.Rating < 1 || review.Rating > 5 || string.IsNullOrEmpty(review.Platform))
            {
                throw new HttpError(400, 0, "A rating is 1 to 5 stars on a platform");
            }

            Reviews[account.Id + ":" + review.Platform] = review;
            return null;
        }
    }
}
