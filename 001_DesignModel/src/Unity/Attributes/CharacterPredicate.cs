/*
 * Matches character attributes and modifiers by CharacterAttributeType; Params sets the type on
 * this instance and returns it for chaining into a Find call.
 */
using Design.Model.Enums;
using Design.Model.Entity.Attributes;
using Design.Model.Entity.Modifiers;

namespace Design.Model.Unity.Attributes
{
    class CharacterPredicate : IPredicate<CharacterAttribute, CharacterModifier>
    {
        private CharacterAttributeType _attributeType;

        public bool Match(CharacterAttribute attribute)
        {
            return attribute.Type == _attributeType;
        }

        public bool Match(CharacterModifier modifier)
        {
            return modifier.Type == _attributeType;
        }

        /// <summary>
        /// Returns this instance, not a copy.
        /// </summary>
        public CharacterPredicate Params(CharacterAttributeType attributeType)
        {
            _attributeType = attributeType;
            return this;
        }
    }
}
