/*
 * Gives each message kind a one-byte number from 0 to 52, with Last set to 200, above all of them.
 * Most names come in pairs where a plain name is followed by a Sync name one higher, such as
 * PickupItem at 15 and PickupItemSync at 16. Some Sync names, such as UpdateHealthSync and
 * BetPrizeSync, have no plain partner. Every member carries an explicit number, so reordering
 * members leaves the values unchanged, and any new value must stay within 0 to 255 because of the
 * byte base type.
 */
namespace Torderia.Messaging
{
    public enum MessageId : byte
    {
        ValidationErrorSync = 0,
        Authorize = 1,

        UpdateHealthSync = 2,
        PlayerKilledSync = 3,

        BattleAwaitSync = 4,
        BattleRestoreSync = 5,
        BattleStartedSync = 6,
        BattleFinishedSync = 7,

        SelectPosition = 8,
        SelectPositionSync = 9,
        UpdatePosition = 10,
        UpdatePositionSync = 11,
        RestorePositionSync = 12,
        TargetPosition = 13,
        TargetPositionSync = 14,

        PickupItem = 15,
        PickupItemSync = 16,
        ReloadWeaponBegin = 17,
        ReloadWeaponBeginSync = 18,
        ReloadWeaponEnd = 19,
        ReloadWeaponEndSync = 20,

        SelectWeapon = 21,
        SelectWeaponSync = 22,
        WeaponShoot = 23,
        WeaponShootSync = 24,
        DealDamage = 25,
        DealDamageSync = 26,

        UseAccessoryBegin = 27,
        UseAccessoryBeginSync = 28,
        UseAccessoryEnd = 29,
        UseAccessoryEndSync = 30,

        UseKitBegin = 31,
        UseKitBeginSync = 32,
        UseKitEnd = 33,
        UseKitEndSync = 34,
        OpenBox = 35,
        OpenBoxSync = 36,

        ShowEmoji = 37,
        ShowEmojiSync = 38,
        GuideTeam = 39,
        GuideTeamSync = 40,

        SafezoneAnnounceSync = 41,
        SafezoneActivateSync = 42,

        Suicide = 43,
        SuicideSync = 44,

        SpectatePlayer = 45,
        SpectatePlayerSync = 46,
        SpectateUpdateSync = 47,

        BetPlayer = 48,
        BetPlayerSync = 49,
        BetTeam = 50,
        BetTeamSync = 51,
        BetPrizeSync = 52,

        Last = 200
    }
}
