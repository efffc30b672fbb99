/*
 * Quest target whose Type is always UseMedkit, with no extra data.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Quest
{
    public class StandardQuestUseMedkitTarget : StandardQuestTarget
    {
        public override StandardQuestTargetType Type => StandardQuestTargetType.UseMedkit;
    }
}
