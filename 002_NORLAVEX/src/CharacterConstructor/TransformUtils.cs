/*
 * Helpers for working with transform hierarchies: a search by name and resets to the identity
 * local transform.
 */
using UnityEngine;

namespace NORLAVEX.CharacterConstructor
{
    public class TransformUtils
    {
        public enum StringMatch
        {
            Exact,
            Leading,
            Partial
        };
        /// <summary>
        /// Depth-first search in pre-order that returns the first match, which can be root itself.
        /// Exact compares whole names, ignoring case. Leading needs the lowered name to start the
        /// transform's name, and Partial needs it anywhere in the name. Null is returned when
        /// nothing matches.
        /// </summary>
        public static Transform GetTransformWithName(Transform root, string name, StringMatch match = StringMatch.Exact)
        {
            // recursive function
            if (match != StringMatch.Exact)
            { // partial matching
                var leftIndex = root.name.ToLower().IndexOf(name.ToLower());
                if (match == StringMatch.Leading && leftIndex == 0)
                {
                    return root;
                }
                if (match == StringMatch.Partial && leftIndex != -1)
                {
                    return root;
                }
            }
            else if (string.Compare(root.name, name, true) == 0)
            { // exact match
                return root;
            }

            for (var i=0; i<root.childCount; i++)
            {
                var result = GetTransformWithName(root.GetChild(i), name, match);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public static void ResetTransform(Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Resets only the direct children. Grandchildren keep their local values.
        /// </summary>
        public static void ResetChildTransforms(Transform parent)
        {
            for (var i=0; i<parent.childCount; i++)
            {
                ResetTransform(parent.GetChild(i));
            }
        }
    }
}
