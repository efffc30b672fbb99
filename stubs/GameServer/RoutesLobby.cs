// Stand-in for the game's server: the lobby. Rewards waiting to be taken, the daily bonus, the global
// leaderboard, the player's boosters and booster slots, and renaming the character. The lobby state of each
// account is kept here beside it (in memory, like the accounts).
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity;
using Design.Model.Enums;

namespace GameServer
{
    /// <summary>
    /// A reward waiting for the player, and what taking it gives.
    /// </summary>
    public sealed class PendingReward
    {
        public string Id { get; set; } = Guid.NewGuid().ToString("N");
        public string Source { get; set; } = "Battle";
        public int Level { get; set; }
        public GrantedReward Reward { get; set; } = new GrantedReward();
    }

    /// <summary>
    /// What a reward holds, in the client's PlainReward form.
    /// </summary>
    public sealed class GrantedReward
    {
        public int Xp { get; set; }
        public int Soft { get; set; }
        public int Hard { get; set; }
        public int Tokens { get; set; }
        public int UpgradePoints { get; set; }
        public List<RewardEntry> Materials { get; } = new List<RewardEntry>();
        public List<RewardEntry> Outfits { get; } = new List<RewardEntry>();
        public List<RewardEntry> Boosters { get; } = new List<RewardEntry>();
    }

    /// <summary>
    /// A material (Id, Amount), an outfit (Id, Level) or a booster (Id, Quality, Amount) of a reward.
    /// </summary>
    public sealed class RewardEntry
    {
        public int Id { get; set; }
        public int? Level { get; set; }
        public int? Quality { get; set; }
        public int? Amount { get; set; }
    }

    public static class RoutesLobby
    {
        private const int LeaderboardSize = 100;

        private static readonly Dictionary<string, LobbyState> States = new Dictionary<string, LobbyState>();
        private static readonly Random Random = new Random();

        private sealed class LobbyState
        {
            public readonly List<PendingReward> Rewards = new List<PendingReward>();
            public int DailyBonusStep;
            public DateTime DailyBonusStart;

            /// <summary>
            /// Owned boosters: "id:quality" to amount.
            /// </summary>
            public readonly Dictionary<string, int> Boosters = new Dictionary<string, int>();

            /// <summary>
            /// Equipped slots: slot id to the booster's "id:quality".
            /// </summary>
            public readonly Dictionary<int, string> Slots = new Dictionary<int, string>();
        }

        /// <summary>
        /// Queues a reward for the player (battles and level-ups give them).
        /// </summary>
        public static void AddReward(Account account, PendingReward reward)
        {
            State(account).Rewards.Add(reward);
        }

        [Route("GET", "reward/status")]
        private static object RewardStatus(Request request)
        {
            return new {Rewards = State(request.RequireAccount()).Rewards};
        }

        private sealed class TakeRewardRequest
        {
            public string RewardId { get; set; }
        }

        [Route("POST", "reward/take")]
        private static object TakeReward(Request request)
        {
            var account = request.RequireAccount();
            var state = State(account);
            var id = request.Json<TakeRewardRequest>().RewardId;
            var reward = state.Rewards.FirstOrDefault(r => r.Id == id);
            if (reward == null)
            {
                throw new HttpError(400, 0, "No reward " + id + " to take");
            }

            state.Rewards.Remove(reward);
            Credit(request.Server, account, reward.Reward);
            return new {ActualReward = reward.Reward, NewRewards = state.Rewards};
        }

        [Route("GET", "dailybonus/status")]
        private static object DailyBonusStatus(Request request)
        {
            return new {DailyBonusStatus = DailyBonus(request.Server, State(request.RequireAccount()))};
        }

        /// <summary>
        /// Takes the bonus of the current step once its time has come, then moves to the next step; after the
        /// last one the steps start again the next day.
        /// </summary>
        [Route("POST", "dailybonus/take")]
        private static object TakeDailyBonus(Request request)
        {
            var account = request.RequireAccount();
            var state = State(account);
            DailyBonus(request.Server, state);
            var bonuses = Bonuses(request.Server);
            var bonus = bonuses.FirstOrDefault(b => b.Order == state.DailyBonusStep);
            if (bonus == null || DateTime.UtcNow < state.DailyBonusStart + bonus.TimeToOpen)
            {
                throw new HttpError(400, 0, "The daily bonus is not ready");
            }

            var granted = new GrantedReward();
            var level = bonus.Reward?.Levels.FirstOrDefault(l => l.LevelMin <= account.Level && account.Level <= l.LevelMax);
            var item = Pick(level?.Loot);
            if (item != null)
            {
                Add(granted, item.GameItem);
            }

            Credit(request.Server, account, granted);
            var next = bonuses.FirstOrDefault(b => b.Order > bonus.Order);
            state.DailyBonusStep = next?.Order ?? bonuses[0].Order;
            state.DailyBonusStart = next != null ? DateTime.UtcNow : DateTime.UtcNow.Date.AddDays(1);
            return new {ActualReward = granted, DailyBonusStatus = DailyBonus(request.Server, state)};
        }

        /// <summary>
        /// The players with the design's TotalBattlesToAppearIn battles by rating (rank 1 first), the first hundred,
        /// then the player's own entry where they leave it out (rank 0 when unranked), and last a copy of it ranked after
        /// everyone: the client sorts by rank and drops the last item as the surplus own entry (and its own entry too
        /// when it is unranked or ranked past the hundred), so each ranked player is listed once.
        /// </summary>
        [Route("GET", "leaderboard/global")]
        private static object Leaderboard(Request request)
        {
            var account = request.RequireAccount();
            var battles = request.Server.Snapshot.LeaderboardSoloSettings.TotalBattlesToAppearIn;
            var ranked = request.Server.Accounts.All.Where(a => RoutesSocial.StatsOf(a).TotalBattles >= battles)
                .OrderByDescending(a => a.Rating).ThenBy(a => a.RegistrationDate).ToList();
            var rank = ranked.IndexOf(account) + 1;
            var items = ranked.Take(LeaderboardSize).Select((a, i) => RoutesSocial.LeaderboardEntry(a, i + 1)).ToList();
            if (rank == 0 || rank > LeaderboardSize)
            {
                items.Add(RoutesSocial.LeaderboardEntry(account, rank));
            }

            items.Add(RoutesSocial.LeaderboardEntry(account, int.MaxValue));
            return new {Items = items};
        }

        private sealed class ChangeNameRequest
        {
            public string Name { get; set; }
        }

        [Route("POST", "character/name")]
        private static object ChangeName(Request request)
        {
            var account = request.RequireAccount();
            var name = (request.Json<ChangeNameRequest>().Name ?? string.Empty).Trim();
            if (name.Length == 0)
            {
                throw new HttpError(400, 0, "An empty name");
            }

            account.Name = name;
            return new {account.Name};
        }

        [Route("GET", "booster/list")]
        private static object Boosters(Request request)
        {
            var state = State(request.RequireAccount());
            return new {Boosters = state.Boosters.Where(b => b.Value > 0).Select(b => Booster(b.Key, b.Value))};
        }

        [Route("GET", "booster/slots")]
        private static object BoosterSlots(Request request)
        {
            var state = State(request.RequireAccount());
            return new
            {
                Slots = request.Server.Snapshot.BoosterSlots.Select(slot =>
                {
                    string key;
                    return state.Slots.TryGetValue(slot.Id, out key) ? Slot(slot.Id, key) : new {SlotId = slot.Id};
                })
            };
        }

        private sealed class BoosterEquipRequest
        {
            public int SlotId { get; set; }
            public int? BoosterId { get; set; }
            public int Quality { get; set; }
        }

        /// <summary>
        /// Equips an owned booster into a slot that takes its type.
        /// </summary>
        [Route("POST", "booster/equip")]
        private static object EquipBooster(Request request)
        {
            var state = State(request.RequireAccount());
            var body = request.Json<BoosterEquipRequest>();
            var slot = request.Server.Snapshot.BoosterSlots.FirstOrDefault(s => s.Id == body.SlotId);
            var booster = request.Server.Snapshot.Boosters.FirstOrDefault(b => b.Id == body.BoosterId);
            var key = body.BoosterId + ":" + body.Quality;
            int amount;
            if (slot == null || booster == null || !slot.BoosterSlotTypes.Any(t => t.BoosterTypeId == booster.TypeId)
                || !state.Boosters.TryGetValue(key, out amount) || amount <= 0)
            {
                throw new HttpError(400, 0, "Can't equip booster " + key + " into slot " + body.SlotId);
            }

            state.Slots[slot.Id] = key;
            return Slot(slot.Id, key);
        }

        [Route("POST", "booster/disrobe")]
        private static object DisrobeBooster(Request request)
        {
            var state = State(request.RequireAccount());
            var slotId = request.Json<BoosterEquipRequest>().SlotId;
            if (!state.Slots.Remove(slotId))
            {
                throw new HttpError(400, 0, "Slot " + slotId + " is empty");
            }

            return new {SlotId = slotId};
        }

        private static LobbyState State(Account account)
        {
            LobbyState state;
            if (!States.TryGetValue(account.Id, out state))
            {
                States[account.Id] = state = new LobbyState();
            }

            return state;
        }

        private static List<DailyBonus> Bonuses(Server server)
        {
            return (server.Snapshot.DailyBonusSettings?.Bonuses ?? new List<DailyBonus>()).OrderBy(b => b.Order).ToList();
        }

        /// <summary>
        /// The step the player is on (0 when the design has no daily bonus) and when it started; a player's
        /// first status starts the first step.
        /// </summary>
        private static object DailyBonus(Server server, LobbyState state)
        {
            var bonuses = Bonuses(server);
            if (state.DailyBonusStep == 0 && bonuses.Count > 0)
            {
                state.DailyBonusStep = bonuses[0].Order;
                state.DailyBonusStart = DateTime.UtcNow;
            }

            return new {StartStamp = state.DailyBonusStart, CurrentStep = state.DailyBonusStep};
        }

        /// <summary>
        /// One item of a loot, drawn by weight.
        /// </summary>
        internal static LootItem Pick(Loot loot)
        {
            return PickByWeight(loot?.Items ?? new List<LootItem>(), item => item.Weight);
        }

        /// <summary>
        /// One of the items, each as likely as its weight (a negative weight counts as none); the
        /// first when no item weighs anything, the default of T when there are none.
        /// </summary>
        internal static T PickByWeight<T>(List<T> items, Func<T, int> weight)
        {
            var roll = Random.Next(Math.Max(1, items.Sum(i => Math.Max(0, weight(i)))));
            foreach (var item in items)
            {
                roll -= Math.Max(0, weight(item));
                if (roll < 0)
                {
                    return item;
                }
            }

            return items.FirstOrDefault();
        }

        internal static void Add(GrantedReward reward, GameItem item)
        {
            var currency = item as CurrencyGameItem;
            var material = item as MaterialGameItem;
            var outfit = item as OutfitGameItem;
            var booster = item as BoosterGameItem;
            if (currency != null && currency.Currency == Currency.Soft) reward.Soft += currency.Amount;
            if (currency != null && currency.Currency == Currency.Hard) reward.Hard += currency.Amount;
            if (item is ExperienceGameItem) reward.Xp += ((ExperienceGameItem) item).Amount;
            if (item is TokenGameItem) reward.Tokens += ((TokenGameItem) item).Amount;
            if (item is UpgradePointGameItem) reward.UpgradePoints += ((UpgradePointGameItem) item).Amount;
            if (material?.MaterialId != null) reward.Materials.Add(new RewardEntry {Id = material.MaterialId.Value, Amount = material.Amount});
            if (outfit?.OutfitLevel != null) reward.Outfits.Add(new RewardEntry {Id = outfit.OutfitLevel.OutfitId, Level = outfit.OutfitLevel.Level});
            if (booster?.BoosterQuality != null)
            {
                reward.Boosters.Add(new RewardEntry {Id = booster.BoosterQuality.BoosterId, Quality = booster.BoosterQuality.Order, Amount = booster.Amount});
            }
        }

        /// <summary>
        /// Puts a reward into the account: currencies, XP (and the level it reaches, each new level queueing
        /// its level-up reward), points, materials, outfits (a higher level replaces a lower one) and boosters.
        /// </summary>
        internal static void Credit(Server server, Account account, GrantedReward reward)
        {
            var state = State(account);
            account.Wallet.Soft += reward.Soft;
            account.Wallet.Hard += reward.Hard;
            account.Wallet.Tokens += reward.Tokens;
            account.UpgradePoints += reward.UpgradePoints;
            account.Xp += reward.Xp;
            foreach (var levelup in server.Snapshot.Levelups.Where(l => l.Level > account.Level && l.AccumulativeXp <= account.Xp).OrderBy(l => l.Level))
            {
                var levelReward = new PendingReward {Source = "Levelup", Level = levelup.Level};
                levelReward.Reward.UpgradePoints = levelup.UpgradePoints;
                var item = Pick(levelup.Loot);
                if (item != null)
                {
                    Add(levelReward.Reward, item.GameItem);
                }

                state.Rewards.Add(levelReward);
                account.Level = levelup.Level;
            }
            foreach (var material in reward.Materials)
            {
                int amount;
                account.Materials.TryGetValue(material.Id, out amount);
                account.Materials[material.Id] = amount + (material.Amount ?? 0);
            }

            foreach (var outfit in reward.Outfits)
            {
                var owned = account.Outfits.FirstOrDefault(o => o.Id == outfit.Id);
                if (owned == null)
                {
                    account.Outfits.Add(new OwnedOutfit {Id = outfit.Id, Level = outfit.Level ?? 1});
                }
                else
                {
                    owned.Level = Math.Max(owned.Level, outfit.Level ?? 1);
                }
            }

            foreach (var booster in reward.Boosters)
            {
                var key = booster.Id + ":" + booster.Quality;
                int amount;
                state.Boosters.TryGetValue(key, out amount);
                state.Boosters[key] = amount + (booster.Amount ?? 0);
            }
        }

        private static object Booster(string key, int amount)
        {
            var parts = key.Split(':');
            return new {Id = int.Parse(parts[0]), Quality = int.Parse(parts[1]), Amount = amount};
        }

        private static object Slot(int slotId, string key)
        {
            var parts = key.Split(':');
            return new {SlotId = slotId, BoosterId = int.Parse(parts[0]), Quality = int.Parse(parts[1])};
        }
    }
}
