/*
 * Data-free marker attribute that may be applied only to properties.
 */
using System;

namespace Design.Model.Json
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ClientExcludeAttribute : Attribute { }
}
