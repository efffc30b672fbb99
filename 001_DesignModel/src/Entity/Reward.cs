/*
 * A localized reward whose level bands live in Levels, a list the constructor creates empty.
 */
using System.Collections.Generic;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class Reward : LocalizedEntity
    {
        public Reward()
        {
            Levels = new List<RewardLevel>();
        }

        public List<RewardLevel> Levels { get; set; }
    }
}
