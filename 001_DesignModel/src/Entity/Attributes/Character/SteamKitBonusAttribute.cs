/*
 * Character attribute whose only addition is a fixed Type of SteamKitBonus.
 */
using Design.Model.Enums;

namespace Design.Model.Entity.Attributes.Character
{
    public class SteamKitBonusAttribute : CharacterAttribute
    {
        public override CharacterAttributeType Type => CharacterAttributeType.SteamKitBonus;
    }
}
