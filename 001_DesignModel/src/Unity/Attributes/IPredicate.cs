/*
 * Internal matcher testing either an attribute or a modifier; the contravariant in parameters let
 * a predicate written for base types accept derived ones.
 */
using Design.Model.Entity.Attributes;
using Design.Model.Entity.Modifiers;

namespace Design.Model.Unity.Attributes
{
    internal interface IPredicate<in TAttribute, in TModifier>
        where TAttribute : Attribute
        where TModifier : Modifier
    {
        bool Match(TAttribute attribute);

        bool Match(TModifier modifier);
    }
}
