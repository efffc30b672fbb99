using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Design.Model.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace NORLAVEX.DesignModel
{
    /// <summary>
    /// Reads the design snapshot file the CDN serves: the JSON of Design.Model.DesignSnapshot with
    /// property names as in the model, enums by name, TimeSpans as "hh:mm:ss", and "$type": "ShortName"
    /// on items of abstract types (modifiers, attributes, quest targets, game items...).
    /// Owned rows are nested in their owner (Upgrade.Levels, Outfit.Levels, OutfitLevel.UpgradeInfluences,
    /// Weapon.Modifiers...); every other link is carried by its id only (UpgradeInfluence.UpgradeId,
    /// Blueprint.OutfitLevelId...). After reading, links are joined as the database would: a navigation
    /// property X is set from its XId, a nested row gets its owner (UpgradeLevel.Upgrade), and a top-level
    /// list left out of the file (UpgradeLevels, OutfitLevels...) is filled with the nested rows of its type.
    /// </summary>
    public static class DesignSnapshotJson
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            MetadataPropertyHandling = MetadataPropertyHandling.ReadAhead,
            SerializationBinder = new ShortNameBinder(),
            Converters = {new StringEnumConverter()}
        };

        public static Design.Model.DesignSnapshot Parse(string json)
        {
            var snapshot = JsonConvert.DeserializeObject<Design.Model.DesignSnapshot>(json, Settings);
            Link(snapshot);
            return snapshot;
        }

        private static void Link(Design.Model.DesignSnapshot snapshot)
        {
            var nodes = new List<object>();
            Collect(snapshot, null, nodes, new HashSet<object>());

            var index = new Dictionary<Type, Dictionary<int, DbEntity>>();
            foreach (var entity in nodes.OfType<DbEntity>())
            {
                for (var type = entity.GetType(); type != typeof(object); type = type.BaseType)
                {
                    Dictionary<int, DbEntity> byId;
                    if (!index.TryGetValue(type, out byId))
                    {
                        index[type] = byId = new Dictionary<int, DbEntity>();
                    }

                    if (!byId.ContainsKey(entity.Id))
                    {
                        byId[entity.Id] = entity;
                    }
                }
            }

            foreach (var node in nodes)
            {
                foreach (var property in node.GetType().GetProperties().Where(IsLink))
                {
                    var idProperty = node.GetType().GetProperty(property.Name + "Id");
                    var id = idProperty == null ? null : idProperty.GetValue(node) as int?;
                    Dictionary<int, DbEntity> byId;
                    DbEntity target;
                    if (property.GetValue(node) == null && id.HasValue && id.Value != 0
                        && index.TryGetValue(property.PropertyType, out byId) && byId.TryGetValue(id.Value, out target))
                    {
                        property.SetValue(node, target);
                    }
                }
            }

            foreach (var property in typeof(Design.Model.DesignSnapshot).GetProperties().Where(p => IsNodeList(p.PropertyType)))
            {
                var list = (IList) property.GetValue(snapshot);
                if (list == null || list.Count == 0)
                {
                    var itemType = property.PropertyType.GetGenericArguments()[0];
                    list = (IList) Activator.CreateInstance(property.PropertyType);
                    foreach (var node in nodes.Where(itemType.IsInstanceOfType))
                    {
                        list.Add(node);
                    }

                    property.SetValue(snapshot, list);
                }
            }
        }

        /// <summary>
        /// Every model object reachable from the node, in file order. A nested object's empty link to
        /// the object holding it (and the link's id) is set to that holder.
        /// </summary>
        private static void Collect(object node, object owner, List<object> nodes, HashSet<object> seen)
        {
            if (node == null || !seen.Add(node))
            {
                return;
            }

            nodes.Add(node);
            var ownerEntity = owner as DbEntity;
            if (ownerEntity != null)
            {
                foreach (var property in node.GetType().GetProperties()
                    .Where(p => IsLink(p) && p.PropertyType.IsInstanceOfType(owner) && p.GetValue(node) == null))
                {
                    // A link whose id names another row is a reference, not the holder.
                    var idProperty = node.GetType().GetProperty(property.Name + "Id");
                    var id = idProperty == null ? null : idProperty.GetValue(node) as int?;
                    if (id.HasValue && id.Value != 0 && id.Value != ownerEntity.Id)
                    {
                        continue;
                    }

                    property.SetValue(node, owner);
                    if (idProperty != null && idProperty.CanWrite)
                    {
                        idProperty.SetValue(node, ownerEntity.Id);
                    }
                }
            }

            foreach (var property in node.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                if (IsNodeList(property.PropertyType))
                {
                    var list = (IEnumerable) property.GetValue(node);
                    if (list != null)
                    {
                        foreach (var item in list)
                        {
                            Collect(item, node, nodes, seen);
                        }
                    }
                }
                else if (IsNode(property.PropertyType) && property.CanWrite)
                {
                    Collect(property.GetValue(node), node, nodes, seen);
                }
            }
        }

        private static bool IsNode(Type type)
        {
            return type.IsClass && type.Assembly == typeof(DbEntity).Assembly;
        }

        private static bool IsLink(PropertyInfo property)
        {
            return property.CanWrite && typeof(DbEntity).IsAssignableFrom(property.PropertyType);
        }

        private static bool IsNodeList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsNode(type.GetGenericArguments()[0]);
        }

        /// <summary>
        /// "$type" names a design model class by its short name (its full name when two share one).
        /// </summary>
        private sealed class ShortNameBinder : ISerializationBinder
        {
            private readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

            public ShortNameBinder()
            {
                var types = typeof(DbEntity).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract).ToList();
                foreach (var type in types)
                {
                    _types[type.FullName] = type;
                    if (types.Count(t => t.Name == type.Name) == 1)
                    {
                        _types[type.Name] = type;
                    }
                }
            }

            public Type BindToType(string assemblyName, string typeName)
            {
                Type type;
                if (!_types.TryGetValue(typeName, out type))
                {
                    throw new JsonSerializationException("Unknown design type '" + typeName + "'.");
                }

                return type;
            }

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = _types.ContainsKey(serializedType.Name) ? serializedType.Name : serializedType.FullName;
            }
        }
    }
}
