/*
 * A localized category that lists the materials of this type; the constructor starts that list
 * empty rather than null.
 */
using System.Collections.Generic;
using Design.Model.Base;

namespace Design.Model.Entity
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class MaterialType : LocalizedEntity
    {
        #region Properties

        public List<Material> Materials { get; set; }

        #endregion

        #region ctor

        public MaterialType()
        {
            Materials = new List<Material>();
        }

        #endregion
    }
}
