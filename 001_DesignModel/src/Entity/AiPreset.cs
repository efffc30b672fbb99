/*
 * Data-only entity holding AI tuning numbers: a level range, chance, distance, delay, accuracy,
 * enhanced-attack and scatter values, plus a required link to one AiBehaviorSettings row.
 */
using Design.Model.Base;
using Design.Model.Api;
using Design.Model.Entity.Settings;

namespace Design.Model.Entity
{
    public class AiPreset : DbEntity, IAiPreset
    {
        /// <summary>
        /// Paired by name with AiBehaviorSettingsId below; that key is a non-nullable int, unlike
        /// the nullable keys on the reward coefficient entities.
        /// </summary>
        public AiBehaviorSettings AiBehaviorSettings { get; set; }
        public int AiBehaviorSettingsId { get; set; }
        
        public int LevelMin { get; set; }
        public int LevelMax { get; set; }

        public float BoosterSlotChance { get; set; }
        public float VisionDistance { get; set; }
        public float VisionDistanceLimit { get; set; }
        public float MoveSpeedCorrection { get; set; }

        public float AttackDelay { get; set; }
        public float GrenadeDelay { get; set; }
        public float PickupDelay { get; set; }

        public float WeaponMeleeAccuracy { get; set; }
        public float WeaponRangeAccuracy { get; set; }
        public float GrenadeAccuracy { get; set; }

        public float EnhancedAttackChance { get; set; }
        public float EnhancedPreparationMin { get; set; }
        public float EnhancedPreparationMax { get; set; }

        public float MaxRangeModifier { get; set; }
        public float MaxScatterAngle { get; set; }
    }
}
