/*
 * One level of a StandardQuest: a Level number, an Amount and an optional Reward, tied to its
 * quest by a required QuestId.
 */
using Design.Model.Base;
using System.ComponentModel.DataAnnotations;

namespace Design.Model.Entity.Quest
{
    public class StandardQuestLevel : DbEntity
    {
        public StandardQuest Quest { get; set; }

        public int QuestId { get; set; }

        public int Level { get; set; }

        public int Amount { get; set; }

        public Reward Reward { get; set; }

        public int? RewardId { get; set; }

    }
}
