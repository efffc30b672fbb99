/*
 * Quest target kinds numbered explicitly 0 to 6, so each member's value stays fixed when lines are
 * reordered.
 */
namespace Design.Model.Enums
{
    public enum StandardQuestTargetType
    {
        Damage              = 0,

        KillEnemy           = 1,

        GetMaterial         = 2,

        LiveInBattle        = 3,

        UseSteampack        = 4,

        UseMedkit           = 5,

        GetPlaceInBattle    = 6
    }
}
