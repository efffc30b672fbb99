/*
 * Adds an abstract, unstored Type to Attribute; each subclass returns one constant enum value.
 */
using Design.Model.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Attributes
{
    public abstract class Attribute<T> : Attribute where T : struct, IComparable, IConvertible
    {
        [NotMapped]
        [ClientExclude]
        public abstract T Type { get; }
    }
}
