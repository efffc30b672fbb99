/*
 * Character modifier whose Type is always HideDistance, so its TypeString is just "HideDistance".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class HideDistanceModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.HideDistance;
    }
}
