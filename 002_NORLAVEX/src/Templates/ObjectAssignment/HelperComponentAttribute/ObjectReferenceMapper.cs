/*
 * Uses reflection in Awake to fill fields and properties. It scans every MonoBehaviour on the same
 * GameObject for members marked with ObjectMappingAttribute. For each one, it finds the child at
 * the given path and gets the component of the member's declared type. It then assigns that
 * component. Problems are logged, and the member is skipped.
 */
using System.Reflection;
using UnityEngine;

namespace Templates.ObjectAssignment.HelperComponentAttribute
{
    public class ObjectReferenceMapper : MonoBehaviour
    {
        void Awake()
        {
            // MonoBehavior
            foreach (var script in GetComponents<MonoBehaviour>())
            {
                // Type取得
                var t = script.GetType();
                // Public and private instance members are both included, so private
                // serialized-style fields are found.
                foreach (var mem in t.GetMembers(
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Field,Property以外はスキップ
                    if (mem.MemberType != MemberTypes.Field && mem.MemberType != MemberTypes.Property)
                    {
                        continue;
                    }

                    // Attributeが付与されているField,Propertyか
                    var mapper = mem.GetCustomAttribute<ObjectMappingAttribute>();
                    if (mapper == null)
                    {
                        continue;
                    }

                    // ゲームオブジェクトを探す
                    var t2 = transform.Find(mapper.Path);
                    // A missing path is logged and that member left unset. Scanning continues with
                    // the next member.
                    if (t2 == null)
                    {
                        Debug.LogError("invalid hierarchy path");
                        continue;
                    }

                    // 型
                    var memType = (mem as PropertyInfo)?.PropertyType ?? (mem as FieldInfo)?.FieldType;

                    // 指定のコンポーネントを取得
                    var component = t2.GetComponent(memType);
                    // The component is looked up by the member's declared type, so a field typed
                    // Text needs a Text on that child.
                    if (component == null)
                    {
                        Debug.LogError("component not found");
                        continue;
                    }

                    // Property
                    if (mem is PropertyInfo)
                    {
                        (mem as PropertyInfo)?.SetValue(script, component);
                    }

                    // Field
                    if (mem is FieldInfo)
                    {
                        (mem as FieldInfo)?.SetValue(script, component);
                    }
                }
            }
        }
    }
}
