/*
 * Adds an abstract, unstored Type to Modifier; each subclass returns one fixed enum value.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Modifiers
{
    public abstract class Modifier<T> : Modifier where T : struct, IComparable, IConvertible
    {
        [NotMapped]
        [Json.ClientExclude]
        public abstract T Type { get; }
    }
}
