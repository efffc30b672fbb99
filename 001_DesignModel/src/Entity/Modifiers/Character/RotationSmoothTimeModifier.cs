/*
 * Character modifier whose Type is always RotationSmoothTime, so its TypeString is just
 * "RotationSmoothTime".
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Design.Model.Enums;

namespace Design.Model.Entity.Modifiers.Character
{
    public class RotationSmoothTimeModifier : CharacterModifier
    {
        public override CharacterAttributeType Type => CharacterAttributeType.RotationSmoothTime;
    }
}
