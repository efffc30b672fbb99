/*
 * Base for character resistance modifiers, plus a static list naming which character attribute
 * types have a resistance class.
 */
using Design.Model.Entity.Settings;
using Design.Model.Enums;
using Design.Model.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Modifiers
{
    public abstract class CharacterModifierResistance : ModifierResistance<CharacterAttributeType>
    {
        public static List<CharacterAttributeType> SupportedResistances { get; }

        /// <summary>
        /// Runs once before the type is first used; the list holds only MoveSpeed, matching
        /// MoveSpeedModifierResistance, and every caller sees this one shared instance.
        /// </summary>
        static CharacterModifierResistance()
        {
            SupportedResistances = new List<CharacterAttributeType>
            {
                CharacterAttributeType.MoveSpeed,
            };
        }
    }
}
