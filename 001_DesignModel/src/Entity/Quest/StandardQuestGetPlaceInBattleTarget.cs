/*
 * Quest target of type GetPlaceInBattle that stores an int Place.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Quest
{
    public class StandardQuestGetPlaceInBattleTarget : StandardQuestTarget
    {
        public override StandardQuestTargetType Type => StandardQuestTargetType.GetPlaceInBattle;
        public int Place { get; set; }
    }
}
