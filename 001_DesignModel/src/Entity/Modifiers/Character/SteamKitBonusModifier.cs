/*
 * Character modifier whose Type is always SteamKitBonus; TypeString yields that name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class SteamKitBonusModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.SteamKitBonus;
    }
}
