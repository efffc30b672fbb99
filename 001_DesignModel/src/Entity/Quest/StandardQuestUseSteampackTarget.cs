/*
 * Quest target whose Type is always UseSteampack, with no extra data.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Quest
{
    public class StandardQuestUseSteampackTarget : StandardQuestTarget
    {
        public override StandardQuestTargetType Type => StandardQuestTargetType.UseSteampack;
    }
}
