/*
 * Abstract base for quest targets; each belongs to one quest via a required QuestId, and the
 * unstored Type comes from the subclass.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Base;
using Design.Model.Enums;

namespace Design.Model.Entity.Quest
{
    public abstract class StandardQuestTarget : DbEntity
    {
        [NotMapped]
        public abstract StandardQuestTargetType Type { get; }

        public StandardQuest Quest { get; set; }

        public int QuestId { get; set; }

        protected StandardQuestTarget()
        {
        }
    }
}
