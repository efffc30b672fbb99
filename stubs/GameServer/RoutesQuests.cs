// Stand-in for the game's server: quests. Each account gets its daily quests (drawn by weight from the design's
// daily quests, as many as the daily master needs) until the next UTC midnight, and its weekly quests
// (StandardWeeklyQuestsAmount of them) until the next WeekStartDay; each quest's reward is drawn for the player's
// level when the period starts. The daily master is complete when every daily quest is; claiming it counts one
// towards the weekly master. Quest counters are moved by battles.
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity;
using Design.Model.Entity.Quest;
using Design.Model.Enums;

namespace GameServer
{
    public static class RoutesQuests
    {
        private static readonly Dictionary<string, QuestState> States = new Dictionary<string, QuestState>();

        private sealed class QuestCounter
        {
            public int Id { get; set; }
            public int Level { get; set; } = 1;
            public int Counter { get; set; }
            public bool Completed { get; set; }
            public bool RewardTaken { get; set; }
            internal GrantedReward Reward;
        }

        private sealed class Period
        {
            public DateTime End;
            public int CharacterLevel;
            public List<QuestCounter> Quests = new List<QuestCounter>();
            public GrantedReward MasterReward;
            public bool MasterRewardTaken;
        }

        private sealed class QuestState
        {
            public Period Daily;
            public Period Weekly;
            public int WeeklyCounter;
        }

        [Route("GET", "quests/status")]
        private static object Status(Request request)
        {
            var server = request.Server;
            var state = State(server, request.RequireAccount());
            return new
            {
                DayEndTimeStamp = state.Daily.End,
                WeekEndTimeStamp = state.Weekly.End,
                DailyCharacterLevel = state.Daily.CharacterLevel,
                DailyMasterCompleted = DailyMasterCompleted(state),
                DailyMasterRewardTaken = state.Daily.MasterRewardTaken,
                WeeklyCharacterLevel = state.Weekly.CharacterLevel,
                WeeklyMasterQuestCounter = state.WeeklyCounter,
                WeeklyMasterCompleted = WeeklyMasterCompleted(server, state),
                WeeklyMasterRewardTaken = state.Weekly.MasterRewardTaken,
                StandardQuestCounters = state.Daily.Quests.Concat(state.Weekly.Quests)
            };
        }

        [Route("GET", "quests/rewards")]
        private static object Rewards(Request request)
        {
            var state = State(request.Server, request.RequireAccount());
            return new
            {
                DailyMasterReward = state.Daily.MasterReward,
                WeeklyMasterReward = state.Weekly.MasterReward,
                StandardQuestRewards = state.Daily.Quests.Concat(state.Weekly.Quests).Select(q => new {q.Id, q.Reward})
            };
        }

        /// <summary>
        /// Claims the reward of a completed quest: a standard quest by its id, or "daily" / "weekly" for a master.
        /// </summary>
        [Route("POST", "quests/claim/{quest}")]
        private static object Claim(Request request)
        {
            var server = request.Server;
            var account = request.RequireAccount();
            var state = State(server, account);
            var name = request.Path["quest"];
            GrantedReward reward;
            if (name == "daily" || name == "weekly")
            {
                var period = name == "daily" ? state.Daily : state.Weekly;
                var completed = name == "daily" ? DailyMasterCompleted(state) : WeeklyMasterCompleted(server, state);
                if (!completed || period.MasterRewardTaken)
                {
                    throw new HttpError(400, 0, "The " + name + " master quest has no reward to claim");
                }

                period.MasterRewardTaken = true;
                state.WeeklyCounter += name == "daily" ? 1 : 0;
                reward = period.MasterReward;
            }
            else
            {
                int id;
                var quest = int.TryParse(name, out id) ? state.Daily.Quests.Concat(state.Weekly.Quests).FirstOrDefault(q => q.Id == id) : null;
                if (quest == null || !quest.Completed || quest.RewardTaken)
                {
                    throw new HttpError(400, 0, "Quest " + name + " has no reward to claim");
                }

                quest.RewardTaken = true;
                reward = quest.Reward;
            }

            RoutesLobby.Credit(server, account, reward);
            return reward;
        }

        /// <summary>
        /// Moves the counters of the account's current quests with this target by what a battle reported; a quest
        /// whose counter reaches its level's amount is completed.
        /// </summary>
        public static void Count(Server server, Account account, StandardQuestTargetType target, int amount)
        {
            var state = State(server, account);
            foreach (var quest in state.Daily.Quests.Concat(state.Weekly.Quests).Where(q => !q.Completed))
            {
                var design = server.Snapshot.StandardQuests.First(q => q.Id == quest.Id);
                if (design.Target?.Type == target)
                {
                    var level = design.Levels.First(l => l.Level == quest.Level);
                    quest.Counter = Math.Min(level.Amount, quest.Counter + amount);
                    quest.Completed = quest.Counter >= level.Amount;
                }
            }
        }

        private static bool DailyMasterCompleted(QuestState state)
        {
            return state.Daily.Quests.Count > 0 && state.Daily.Quests.All(q => q.Completed);
        }

        private static bool WeeklyMasterCompleted(Server server, QuestState state)
        {
            var settings = server.Snapshot.QuestSettings;
            return settings != null && state.WeeklyCounter >= settings.MasterQuestsAmountForWeeklyMaster;
        }

        /// <summary>
        /// The account's quests, with a new daily or weekly set once the period has ended.
        /// </summary>
        private static QuestState State(Server server, Account account)
        {
            QuestState state;
            if (!States.TryGetValue(account.Id, out state))
            {
                States[account.Id] = state = new QuestState();
            }

            var now = DateTime.UtcNow;
            var settings = server.Snapshot.QuestSettings ?? new Design.Model.Entity.Settings.QuestSettings();
            if (state.Daily == null || now >= state.Daily.End)
            {
                state.Daily = NewPeriod(server, account, QuestDuration.Daily, settings.StandardQuestsAmountForMaster,
                    now.Date.AddDays(1), settings.DailyMasterQuestReward);
            }

            if (state.Weekly == null || now >= state.Weekly.End)
            {
                var days = ((int) settings.WeekStartDay - (int) now.DayOfWeek + 7) % 7;
                state.Weekly = NewPeriod(server, account, QuestDuration.Weekly, settings.StandardWeeklyQuestsAmount,
                    now.Date.AddDays(days == 0 ? 7 : days), settings.WeeklyMasterQuestReward);
                state.WeeklyCounter = 0;
            }

            return state;
        }

        private static Period NewPeriod(Server server, Account account, QuestDuration duration, int amount, DateTime end, Reward masterReward)
        {
            var period = new Period {End = end, CharacterLevel = account.Level, MasterReward = Draw(masterReward, account)};
            var pool = server.Snapshot.StandardQuests.Where(q => q.Duration == duration && q.Levels.Count > 0).ToList();
            while (period.Quests.Count < amount && pool.Count > 0)
            {
                var quest = RoutesLobby.PickByWeight(pool, q => q.Weight);
                pool.Remove(quest);
                var level = quest.Levels.OrderBy(l => l.Level).First();
                period.Quests.Add(new QuestCounter {Id = quest.Id, Level = level.Level, Reward = Draw(level.Reward, account)});
            }

            return period;
        }

        /// <summary>
        /// What a design reward gives the player at his level: one item of its loot.
        /// </summary>
        internal static GrantedReward Draw(Reward reward, Account account)
        {
            var granted = new GrantedReward();
            var level = reward?.Levels.FirstOrDefault(l => l.LevelMin <= account.Level && account.Level <= l.LevelMax);
            var item = RoutesLobby.Pick(level?.Loot);
            if (item != null)
            {
                RoutesLobby.Add(granted, item.GameItem);
            }

            return granted;
        }
    }
}
