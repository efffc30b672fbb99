/*
 * A localized medical kit with an effect asset name, value tier, activation time, duration and
 * tick, a slowdown factor, absolute and relative health modifiers, absolute and relative
 * regeneration per tick, and a list of modifiers the constructor creates empty.
 */
using System;
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Api;

namespace Design.Model.Entity
{
    public class MedicalKit : LocalizedEntity, IEntityTier
    {
        #region Properties

        public string AssetNameFx { get; set; }
        public int ValueTier { get; set; }
        public TimeSpan ActivationTime { get; set; }
        public TimeSpan DurationTime { get; set; }
        public TimeSpan Tick { get; set; }
        public float Slowdown { get; set; }
        public Single HealthModifierAbsolute { get; set; }
        public Single HealthModifierRelative { get; set; }
        public Single RegenPerTickAbsolute { get; set; }
        public Single RegenPerTickRelative { get; set; }
        public List<Modifiers.Modifier> Modifiers { get; set; }

        #endregion

        #region ctor

        public MedicalKit()
        {
            Modifiers = new List<Modifiers.Modifier>();
        }

        #endregion
    }
}
