/*
 * Generic resistance base; TypeString appends "Resistance" to the invariant-culture name of Type,
 * so MoveSpeed gives "MoveSpeedResistance".
 */
using System;
using System.Globalization;

namespace Design.Model.Entity.Modifiers
{
    public abstract class ModifierResistance<T> : Modifier<T> where T : struct, IComparable, IConvertible
    {
        public override string TypeString => Type.ToString(CultureInfo.InvariantCulture) + "Resistance";
    }
}
