/*
 * Names the reasons a tracker report is sent; TrackerClient serializes them by name, so renaming a
 * member changes what the service receives.
 */
namespace Braredex.Tracker.Client.ValueObjects
{
    /// <summary>
    /// The goal a tracked user reached.
    /// </summary>
    public enum TrackerUserUpdateReason
    {
        FiveMinsOnRegDay,
        TenMinsOnRegDay,
        HappyBattleDay,
        ThreeSessions,
        JoinedClan,
        BasicWizardCompleted,
        ReachedLevel5OnRegDay,
        FirstOpeningWindowBank,
        Deposit,
        AttackingIn5PvPsOnRegDay,
        NameYourSectorQuest
    }
}
