/*
 * Base for character modifiers keyed by CharacterAttributeType; TypeString is simply the Type's
 * name, for example "Health".
 */
using Design.Model.Entity.Settings;
using Design.Model.Enums;
using Design.Model.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Modifiers
{
    public abstract class CharacterModifier : Modifier<CharacterAttributeType>
    {
        public override string TypeString => $"{Type}";
    }
}
