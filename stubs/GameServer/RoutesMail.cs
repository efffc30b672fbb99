// Stand-in for the game's server: the mailbox and promo codes. Each design message running now is mailed once
// to every player of its levels, with one item of its reward; a promo code that the player may use mails its
// reward (PromoCodeExpiration), a won bet its prize; the last battle's result comes with the mails. Taking an
// attachment puts its reward into the account. The state of each account is kept here beside it (in memory,
// like the accounts).
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Enums;

namespace GameServer
{
    public static class RoutesMail
    {
        private static readonly Dictionary<string, MailState> States = new Dictionary<string, MailState>();

        /// <summary>
        /// How many players used each promo code, by code.
        /// </summary>
        private static readonly Dictionary<string, int> PromoUsages = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        private sealed class Mail
        {
            public string Id { get; set; } = Guid.NewGuid().ToString("N");
            public string MessageType { get; set; }
            public int MessageId { get; set; }
            public DateTime CreatedOn { get; set; } = DateTime.UtcNow;
            public DateTime ExpirationTimestamp { get; set; }
            public bool Read { get; set; }

            /// <summary>
            /// The attachment, null once taken.
            /// </summary>
            public GrantedReward Reward { get; set; }
        }

        private sealed class MailState
        {
            public readonly List<Mail> Mails = new List<Mail>();
            public readonly HashSet<int> DeliveredMessages = new HashSet<int>();
            public readonly HashSet<string> UsedPromoCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public object LastBattleResult;
        }

        private sealed class MailRequest
        {
            public string MailId { get; set; }
        }

        private sealed class UsePromoRequest
        {
            public string Code { get; set; }
        }

        /// <summary>
        /// Keeps the result of the player's last battle (battles report it), shown with the mails.
        /// </summary>
        public static void SetLastBattleResult(Account account, int kills, int place, TimeSpan time)
        {
            State(account).LastBattleResult = new {Kills = kills, Place = place, Time = time, CreateTime = DateTime.UtcNow};
        }

        /// <summary>
        /// Mails the player the prize of a won bet (battles send it), kept for the design's BetRewardExpiration.
        /// </summary>
        public static void MailBetPrize(Server server, Account account, GrantedReward reward)
        {
            State(account).Mails.Add(new Mail
            {
                MessageType = MessageType.BetReward.ToString(),
                ExpirationTimestamp = DateTime.UtcNow + (server.Snapshot.MailboxSettings?.BetRewardExpiration ?? TimeSpan.FromDays(3)),
                Reward = reward
            });
        }

        [Route("GET", "mailbox/status")]
        private static object Status(Request request)
        {
            return new {NewMailsCount = Mails(request.Server, request.RequireAccount()).Count(m => !m.Read)};
        }

        [Route("GET", "mailbox/mails")]
        private static object GetMails(Request request)
        {
            var account = request.RequireAccount();
            return new {Mails = Mails(request.Server, account), State(account).LastBattleResult};
        }

        [Route("POST", "mailbox/read")]
        private static object Read(Request request)
        {
            Find(request).Read = true;
            return null;
        }

        [Route("POST", "mailbox/attachments")]
        private static object TakeAttachment(Request request)
        {
            var mail = Find(request);
            if (mail.Reward == null)
            {
                throw new HttpError(400, 0, "Mail " + mail.Id + " has no attachment");
            }

            var reward = mail.Reward;
            mail.Reward = null;
            mail.Read = true;
            RoutesLobby.Credit(request.Server, request.Account, reward);
            return new {ActualReward = reward};
        }

        /// <summary>
        /// A code the player may use mails its reward; otherwise the status tells why not.
        /// </summary>
        [Route("POST", "promocode/use")]
        private static object UsePromo(Request request)
        {
            var server = request.Server;
            var account = request.RequireAccount();
            var state = State(account);
            var code = (request.Json<UsePromoRequest>().Code ?? string.Empty).Trim();
            var promo = (server.Snapshot.PromoCodes ?? new List<Design.Model.Entity.PromoCode>())
                .FirstOrDefault(p => string.Equals(p.Code, code, StringComparison.OrdinalIgnoreCase));
            var now = DateTime.UtcNow;
            int usages;
            PromoUsages.TryGetValue(code, out usages);
            var status = promo == null ? "NotFound"
                : now >= promo.EndTime.UtcDateTime ? "AlreadyExpired"
                : state.UsedPromoCodes.Contains(code) ? "AlreadyUsed"
                : promo.MaxUsages > 0 && usages >= promo.MaxUsages ? "UsageReached"
                : now < promo.BeginTime.UtcDateTime || !promo.IsValidRecipient(account.CharacterId)
                  || promo.YoungerThan > TimeSpan.Zero && now - account.RegistrationDate >= promo.YoungerThan ? "NotRelevant"
                : "Success";
            if (status == "Success")
            {
                state.UsedPromoCodes.Add(code);
                PromoUsages[code] = usages + 1;
                state.Mails.Add(new Mail
                {
                    MessageType = MessageType.PromoCode.ToString(),
                    ExpirationTimestamp = now + (server.Snapshot.MailboxSettings?.PromoCodeExpiration ?? TimeSpan.FromDays(7)),
                    Reward = RoutesQuests.Draw(promo.Reward, account)
                });
            }

            return new {Status = status};
        }

        /// <summary>
        /// The player's mails not yet expired, after mailing the design messages now due to him.
        /// </summary>
        private static List<Mail> Mails(Server server, Account account)
        {
            var state = State(account);
            var now = DateTime.UtcNow;
            foreach (var message in server.Snapshot.Messages ?? new List<Design.Model.Entity.Message>())
            {
                if (!state.DeliveredMessages.Contains(message.Id) && message.BeginTime.UtcDateTime <= now && now < message.EndTime.UtcDateTime
                    && message.MinPlayerLevel <= account.Level && account.Level <= message.MaxPlayerLevel)
                {
                    state.DeliveredMessages.Add(message.Id);
                    state.Mails.Add(new Mail
                    {
                        MessageType = MessageType.Service.ToString(),
                        MessageId = message.Id,
                        ExpirationTimestamp = now + message.Expiration,
                        Reward = message.Reward == null ? null : RoutesQuests.Draw(message.Reward, account)
                    });
                }
            }

            state.Mails.RemoveAll(m => m.ExpirationTimestamp <= now);
            return state.Mails;
        }

        private static Mail Find(Request request)
        {
            var id = request.Json<MailRequest>().MailId;
            var mail = Mails(request.Server, request.RequireAccount()).FirstOrDefault(m => m.Id == id);
            if (mail == null)
            {
                throw new HttpError(400, 0, "No mail " + id);
            }

            return mail;
        }

        private static MailState State(Account account)
        {
            MailState state;
            if (!States.TryGetValue(account.Id, out state))
            {
                States[account.Id] = state = new MailState();
            }

            return state;
        }
    }
}
