/*
 * Loads quest status and rewards, exposes the daily and weekly quest lists with their end times,
 * claims a quest reward and checks daily completion.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Profile;

namespace NORLAVEX.Lobby.Services
{
    public interface IQuestsService
    {
        DateTime DailyEndTime { get; }
        DateTime WeekEndTime { get; }

        void GetStatus();
        void GetRewards();
        List<IQuestInfo> GetDailyQuests();
        List<IQuestInfo> GetWeeklyQuests();
        void ClaimReward(IQuestInfo questInfo);
        bool DailyQuestsCompleted();
    }
}
