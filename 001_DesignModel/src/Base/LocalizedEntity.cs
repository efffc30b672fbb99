using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity;
using Design.Model.Enums;
using Design.Model.Json;

namespace Design.Model.Base
{
    /// <summary>
    /// Entity whose display texts are looked up by keys built from its type and LocalizationId.
    /// </summary>
    public abstract class LocalizedEntity : DesignEntity
    {
        public string LocalizationId { get; set; }

        /// <summary>
        /// Yields one key per LocalizationField value, so adding an enum member adds a key for
        /// every entity.
        /// </summary>
        [ClientExclude]
        public IEnumerable<string> LocalizationKeys
        {
            // Recomputed on each read; nothing is cached.
            get { return Enum.GetValues(typeof(LocalizationField)).Cast<LocalizationField>().Select(GetLocalizationField); }
        }

        /// <summary>
        /// For a type Weapon with id "ak" and field Name this gives "Weapon.ak.Name"; a null id
        /// leaves an empty middle segment. Without a field it gives the Name key.
        /// </summary>
        public string GetLocalizationField(LocalizationField field = LocalizationField.Name)
        {
            return string.Format("{0}.{1}.{2}", GetLocalizationPrefix(), LocalizationId, field);
        }

        /// <summary>
        /// Defaults to the runtime type name, so renaming a subclass changes all its keys unless
        /// this is overridden.
        /// </summary>
        protected virtual string GetLocalizationPrefix() => GetType().Name;
    }
}
