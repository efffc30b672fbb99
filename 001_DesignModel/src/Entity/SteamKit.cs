/*
 * A localized, tiered kit item. It holds an effect asset name, activation and duration times with
 * a Tick interval, and a slowdown value. It also has absolute and relative health modifiers,
 * absolute and relative regeneration per tick, and a modifier list created empty.
 */
using System;
using System.Collections.Generic;
using Design.Model.Api;
using Design.Model.Base;
using Design.Model.Entity.Modifiers;

namespace Design.Model.Entity
{
    public class SteamKit : LocalizedEntity, IEntityTier
    {
        public SteamKit()
        {
            Modifiers = new List<Modifier>();
        }

        public string AssetNameFx { get; set; }
        public int ValueTier { get; set; }

        public TimeSpan ActivationTime { get; set; }
        public TimeSpan DurationTime { get; set; }
        public TimeSpan Tick { get; set; }

        public float Slowdown { get; set; }
        public float HealthModifierAbsolute { get; set; }
        public float HealthModifierRelative { get; set; }
        public float RegenPerTickAbsolute { get; set; }
        public float RegenPerTickRelative { get; set; }

        public List<Modifier> Modifiers { get; set; }
    }
}
