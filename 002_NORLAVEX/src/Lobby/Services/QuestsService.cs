/*
 * Loads quest status and rewards through the proxy and turns them into two lists of quest infos,
 * daily and weekly, which are cleared and refilled in place on every status load. Standard quests
 * are found in the design data by id, their target amount taken from the level the server reports,
 * and a synthetic master quest is appended last to each list. Rewards from the last reward load
 * are kept apart and reapplied after each status load, so the two loads may finish in either
 * order. A claim picks its proxy call by master flag and type, then reloads the status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Enums;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.UI.Domain.Rewards;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// The player's daily and weekly quests: the standard quests of the status, looked up in the
    /// design data, each list ending with its master quest (daily: the standard daily quests
    /// completed; weekly: the daily masters completed). A status load fires QuestStatusUpdatedSignal,
    /// a reward load or a claim QuestRewardUpdatedSignal; a claim also fires QuestRewardTakenSignal
    /// with the reward granted and loads the status again (a claimed daily master counts towards the weekly one).
    /// </summary>
    public sealed class QuestsService : IQuestsService
    {
        [Inject, UsedImplicitly] private readonly IQuestsProxy _questsProxy;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        /// <summary>
        /// These same list instances are what GetDailyQuests and GetWeeklyQuests return, so callers
        /// holding them see each rebuild.
        /// </summary>
        private readonly List<IQuestInfo> _dailyQuests = new List<IQuestInfo>();
        private readonly List<IQuestInfo> _weeklyQuests = new List<IQuestInfo>();
        /// <summary>
        /// Starts empty so ApplyRewards can run before the first reward load; quests then get null
        /// rewards.
        /// </summary>
        private QuestsRewardResponse _rewards = new QuestsRewardResponse();

        public DateTime DailyEndTime { get; private set; }
        public DateTime WeekEndTime { get; private set; }

        public void GetStatus()
        {
            _questsProxy.GetStatus(OnStatus,
                error => LogService.Warning(this, LogType.Network, "Can't get quests status (Error:{0})", error.HttpStatusCode));
        }

        public void GetRewards()
        {
            _questsProxy.GetRewards(rewards =>
            {
                // A null response resets to an empty one, which clears every quest's reward when
                // ApplyRewards runs.
                _rewards = rewards ?? new QuestsRewardResponse();
                ApplyRewards();
                _signalBus.Fire<QuestRewardUpdatedSignal>();
            }, error => LogService.Warning(this, LogType.Network, "Can't get quests rewards (Error:{0})", error.HttpStatusCode));
        }

        public List<IQuestInfo> GetDailyQuests()
        {
            return _dailyQuests;
        }

        public List<IQuestInfo> GetWeeklyQuests()
        {
            return _weeklyQuests;
        }

        public void ClaimReward(IQuestInfo questInfo)
        {
            Action<PlainReward> success = reward =>
            {
                // Marked taken at once so the signals below already see it; the GetStatus call
                // then rebuilds the lists with new objects.
                questInfo.RewardTaken = true;
                var rewardInfo = (reward ?? new PlainReward()).ConvertReward(RewardSource.Battle, _designSnapshot);
                _signalBus.Fire(new QuestRewardTakenSignal {RewardInfo = rewardInfo});
                _signalBus.Fire<QuestRewardUpdatedSignal>();
                GetStatus();
            };
            Action<IErrorInfo> fail = error =>
                LogService.Warning(this, LogType.Network, "Can't claim quest {0} reward (Error:{1})", questInfo.HeaderKey, error.HttpStatusCode);

            // Standard quests are claimed by id; the masters all carry id 0, so they need their
            // own calls chosen by type.
            if (!questInfo.MasterQuest)
            {
                _questsProxy.ClaimReward(questInfo.Id, success, fail);
            }
            else if (questInfo.Type == QuestType.Daily)
            {
                _questsProxy.ClaimDailyReward(success, fail);
            }
            else
            {
                _questsProxy.ClaimWeeklyReward(success, fail);
            }
        }

        public bool DailyQuestsCompleted()
        {
            // The daily master is in the list too, so this is true only once it is completed as
            // well; before any status load the list is empty and the result is false.
            return _dailyQuests.Count > 0 && _dailyQuests.All(q => q.Completed);
        }

        private void OnStatus(QuestsStatusResponse status)
        {
            DailyEndTime = status.DailyEndTimeStamp;
            WeekEndTime = status.WeeklyEndTimeStamp;
            _dailyQuests.Clear();
            _weeklyQuests.Clear();
            // A null quest list from the server gives no standard quests, leaving only the two
            // masters.
            foreach (var counter in status.StandartQuests ?? new List<QuestCounter>())
            {
                var quest = _designSnapshot.StandardQuests.FirstOrDefault(q => q.Id == counter.Id);
                // Counters whose id is not in the design data are skipped.
                if (quest == null)
                {
                    continue;
                }

                var level = quest.Levels.FirstOrDefault(l => l.Level == counter.Level);
                // A level missing from the design data gives Amount 0; every duration other than
                // Daily is filed as weekly.
                var questInfo = new QuestInfo(quest.Id)
                {
                    Amount = level != null ? level.Amount : 0,
                    Type = quest.Duration == QuestDuration.Daily ? QuestType.Daily : QuestType.Weekly,
                    TargetType = quest.Target.Type,
                    HeaderKey = quest.GetLocalizationField(),
                    DescriptionKey = quest.GetLocalizationField(LocalizationField.Description),
                    IconAssets = quest.AssetName
                };
                questInfo.UpdateProgress(counter);
                (questInfo.Type == QuestType.Daily ? _dailyQuests : _weeklyQuests).Add(questInfo);
            }

            var settings = _designSnapshot.QuestSettings;
            var dailyMaster = MasterQuest(QuestType.Daily, settings.StandardQuestsAmountForMaster);
            // The daily master's progress is the count of completed standard daily quests, taken
            // before the master joins the list; for example, three of five completed gives 3
            // against StandardQuestsAmountForMaster.
            dailyMaster.UpdateProgress(status.DailyCharacterLevel, _dailyQuests.Count(q => q.Completed),
                status.DailyQuestCompleted, status.DailyQuestRewardTaken);
            var weeklyMaster = MasterQuest(QuestType.Weekly, settings.MasterQuestsAmountForWeeklyMaster);
            // Weekly master progress comes from the server's WeeklyQuestCounter rather than being
            // counted here.
            weeklyMaster.UpdateProgress(status.WeeklyCharacterLevel, status.WeeklyQuestCounter,
                status.WeeklyQuestCompleted, status.WeeklyQuestRewardTaken);
            _dailyQuests.Add(dailyMaster);
            _weeklyQuests.Add(weeklyMaster);

            // The rebuilt quest objects carry no rewards yet, so the stored rewards are applied
            // again.
            ApplyRewards();
            _signalBus.Fire<QuestStatusUpdatedSignal>();
        }

        private static QuestInfo MasterQuest(QuestType type, int amount)
        {
            // Id 0 matches no design quest; the keys are built from the type name, for example
            // Quests.DailyMaster.Name.
            return new QuestInfo(0)
            {
                Amount = amount,
                Type = type,
                MasterQuest = true,
                HeaderKey = "Quests." + type + "Master.Name",
                DescriptionKey = "Quests." + type + "Master.Description"
            };
        }

        /// <summary>
        /// Gives each quest the reward the last reward load names for it; the masters take the master
        /// rewards.
        /// </summary>
        private void ApplyRewards()
        {
            foreach (var questInfo in _dailyQuests.Concat(_weeklyQuests))
            {
                PlainReward reward;
                if (questInfo.MasterQuest)
                {
                    reward = questInfo.Type == QuestType.Daily ? _rewards.DailyQuestReward : _rewards.WeeklyQuestReward;
                }
                else
                {
                    // Standard quests are matched to their reward by id; no match, or no reward
                    // list, leaves the quest with a null reward.
                    var questReward = (_rewards.StandartQuestsRewards ?? new List<QuestReward>()).FirstOrDefault(r => r.Id == questInfo.Id);
                    reward = questReward != null ? questReward.Reward : null;
                }

                // A missing reward stays null instead of converting an empty one.
                questInfo.Reward = reward != null ? reward.ConvertReward(RewardSource.Battle, _designSnapshot) : null;
            }
        }
    }
}
