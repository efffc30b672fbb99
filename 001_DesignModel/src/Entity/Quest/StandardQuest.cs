/*
 * Localized quest definition with a duration, a type, a weight, one target and a list of levels.
 */
using Design.Model.Base;
using Design.Model.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Design.Model.Entity.Quest
{
    public class StandardQuest : LocalizedEntity
    {
        public StandardQuest()
        {
            // Starts empty, so levels can be added without a null check.
            Levels = new List<StandardQuestLevel>();
        }

        public QuestDuration Duration { get; set; }

        public StandardQuestType Type { get; set; }

        public int Weight { get; set; }

        public StandardQuestTarget Target { get; set; }

        public List<StandardQuestLevel> Levels { get; set; }

    }
}
