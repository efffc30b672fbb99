/*
 * Safe zone tutorial steps: start the safe zone, or try again.
 */
namespace NORLAVEX.Tutorial.Battle.Scenarios.SafeZone
{
    public enum SafeZoneStepType
    {
        StartSafezone,
        TryAgain
    }
}
