// Stand-in for the tracker service that the client's tracker library (Braredex.Tracker.Client) reports to,
// served beside the game server under /api/tracker/. Each report about a user (the goal the user reached, or
// the deposits of a purchase) is logged and kept per user id, in the order it came.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class RoutesTracker
    {
        private static readonly Dictionary<string, List<string>> Reports = new Dictionary<string, List<string>>();

        private sealed class UserUpdated
        {
            public TrackerUser User { get; set; }
            public Deposit[] Deposits { get; set; }
            public DateTime EventTime { get; set; }
            public string Reason { get; set; }
        }

        private sealed class TrackerUser
        {
            public string Id { get; set; }
        }

        private sealed class Deposit
        {
            public string CurrencyIsoCode { get; set; }
            public float Amount { get; set; }
            public float GoldAmount { get; set; }
            public string InternalId { get; set; }
            public string TransactionId { get; set; }
        }

        [Route("POST", "tracker/user/updated")]
        private static object Updated(Request request)
        {
            var report = request.Json<UserUpdated>();
            Keep(report, report.Reason + " at " + report.EventTime.ToString("u"));
            return null;
        }

        [Route("POST", "tracker/user/deposit")]
        private static object Deposited(Request request)
        {
            var report = request.Json<UserUpdated>();
            Keep(report, report.Reason + " " + string.Join(", ", (report.Deposits ?? new Deposit[0]).Select(d =>
                d.Amount + " " + d.CurrencyIsoCode + " for " + d.GoldAmount + " of item " + d.InternalId + " (" + d.TransactionId + ")")));
            return null;
        }

        /// <summary>
        /// What was reported about the user, each report as "Reason ...".
        /// </summary>
        public static List<string> ReportsOf(string userId)
        {
            lock (Reports)
            {
                List<string> reports;
                return Reports.TryGetValue(userId, out reports) ? reports.ToList() : new List<string>();
            }
        }

        private static void Keep(UserUpdated report, string text)
        {
            var userId = report.User?.Id ?? string.Empty;
            Console.WriteLine("Tracker: user " + userId + ": " + text);
            lock (Reports)
            {
                List<string> reports;
                if (!Reports.TryGetValue(userId, out reports))
                {
                    Reports[userId] = reports = new List<string>();
                }

                reports.Add(text);
            }
        }
    }
}
