/*
 * A localized chest with a type, a price the constructor creates empty, an unlock time and an
 * optional reward referenced by nullable id.
 */
using System;
using Design.Model.Base;
using Design.Model.Complex;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    public class Chest : LocalizedEntity
    {
        public Chest()
        {
            Price = new Price();
        }

        #region Properties

        public ChestType Type { get; set; }
        public Price Price { get; set; }
        public TimeSpan UnlockTime { get; set; }
        public Reward Reward { get; set; }
        public int? RewardId { get; set; }

        #endregion
    }
}
