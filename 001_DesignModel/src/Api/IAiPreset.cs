/*
 * Read-only contract for a set of AI values: a level band from LevelMin to LevelMax, vision
 * distances and limit, delays between actions, accuracies per weapon kind, and chance and bounds
 * for enhanced attacks.
 */
namespace Design.Model.Api
{
    public interface IAiPreset
    {
        int LevelMin { get; }

        int LevelMax { get; }

        float BoosterSlotChance { get; }

        float VisionDistance { get; }

        float VisionDistanceLimit { get; }

        float MoveSpeedCorrection { get; }

        float AttackDelay { get; }

        float GrenadeDelay { get; }

        float PickupDelay { get; }

        float WeaponMeleeAccuracy { get; }

        float WeaponRangeAccuracy { get; }

        float GrenadeAccuracy { get; }

        float EnhancedAttackChance { get; }

        float EnhancedPreparationMin { get; }

        float EnhancedPreparationMax { get; }

        float MaxRangeModifier { get; }

        float MaxScatterAngle { get; }
    }
}
