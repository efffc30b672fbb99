/*
 * Read-only contract for an AI's tuning: which path finder and targets it uses, how long it warms
 * up, its chances to dress, and the distances, tolerances, angles and offsets it moves by.
 */
using Design.Model.Enums;

namespace Design.Model.Api
{
    public interface IAiBehavior
    {
        AiPathFinderType PathFinderType { get; }

        AiTargetType TargetType { get; }

        System.TimeSpan WarmupTime { get; }

        float DressChance { get; }
        float DressFullsetChance { get; }
        float DressPremiumChance { get; }

        float PickupDistance { get; }
        float SafetyDistance { get; }
        float HitTolerance { get; }
        float PositionTolerance { get; }
        float CalculablePathLength { get; }
        /// <summary>
        /// Min and Max come as two separate getters, so a caller reads both to form the range.
        /// </summary>
        float NextPointDistanceMin { get; }
        float NextPointDistanceMax { get; }
        float TeamLeaderDistanceMin { get; }
        float TeamLeaderDistanceMax { get; }
        float StrafeSectorAngle { get; }

        float SafezoneBorderOffset { get; }

        float SafezoneCenterOffset { get; }

        bool EnableWeaponUpgrade { get; }
    }
}
