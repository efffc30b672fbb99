/*
 * Matches resistance modifiers by attribute type; only the modifier side of the interface is
 * usable.
 */
using System;
using Design.Model.Enums;
using Design.Model.Entity.Attributes;
using Design.Model.Entity.Modifiers;

namespace Design.Model.Unity.Attributes
{
    class ResistancePredicate : IPredicate<CharacterAttribute, CharacterModifierResistance>
    {
        private CharacterAttributeType _attributeType;

        public bool Match(CharacterAttribute attribute)
        {
            // Passing this predicate to the attribute-list Find throws here on the first non-null
            // element.
            throw new NotSupportedException();
        }

        public bool Match(CharacterModifierResistance modifier)
        {
            return modifier.Type == _attributeType;
        }

        public ResistancePredicate Params(CharacterAttributeType attributeType)
        {
            _attributeType = attributeType;
            return this;
        }
    }
}
