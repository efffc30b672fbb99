/*
 * Marks a field or property with the child path whose component should be assigned to it.
 */
using System;

namespace Templates.ObjectAssignment.HelperComponentAttribute
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ObjectMappingAttribute : Attribute
    {
        public ObjectMappingAttribute(string path)
        {
            Path = path;
        }

        /// <summary>
        /// Get-only, so the path is fixed once the attribute is applied.
        /// </summary>
        public string Path { get; }
    }
}
