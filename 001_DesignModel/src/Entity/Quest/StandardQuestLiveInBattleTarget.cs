/*
 * Quest target whose Type is always LiveInBattle, with no extra data.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Quest
{
    public class StandardQuestLiveInBattleTarget : StandardQuestTarget
    {
        public override StandardQuestTargetType Type => StandardQuestTargetType.LiveInBattle;
    }
}
