/*
 * A pattern of weighted roots and weighted items for interactive objects. Roots name a group by
 * plain string with a weight. Items expose group and name through abstract getters, which
 * ExplosiveObjectItem derives from a fixed enum name and from its linked object. The constructor
 * creates both lists empty.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Entity.Interactives;
using Design.Model.Enums;

namespace Design.Model.Entity
{
    public class InteractiveObjectPattern : DesignEntity
    {
        #region Properties

        public List<InteractiveObjectPatternRoot> Roots { get; set; }

        public List<InteractiveObjectPatternItem> Items { get; set; }

        #endregion

        #region ctor

        public InteractiveObjectPattern()
        {
            Roots = new List<InteractiveObjectPatternRoot>();
            Items = new List<InteractiveObjectPatternItem>();
        }

        #endregion
    }

    public class InteractiveObjectPatternRoot : DbEntity
    {
        #region Properties

        public int InteractiveObjectPatternId { get; set; }
        public InteractiveObjectPattern InteractiveObjectPattern { get; set; }

        public string Group { get; set; }
        public int Weight { get; set; }

        #endregion
    }

    public abstract class InteractiveObjectPatternItem : DbEntity
    {
        #region Properties

        public int InteractiveObjectPatternId { get; set; }
        public InteractiveObjectPattern InteractiveObjectPattern { get; set; }

        #region Abstract

        /// <summary>
        /// Each subclass computes Group and Name rather than storing them.
        /// </summary>
        public abstract string Group { get; }
        public abstract string Name { get; }

        #endregion 

        public int Weight { get; set; }

        #endregion
    }

    public class ExplosiveObjectItem : InteractiveObjectPatternItem
    {
        #region Properties

        public int? ExplosiveObjectId { get; set; }
        public ExplosiveObject ExplosiveObject { get; set; }

        #region Overrides

        /// <summary>
        /// Always the text "Explosive" from the enum, whichever object is linked.
        /// </summary>
        public override string Group
            => InteractiveObjectTierItemType.Explosive.ToString();

        /// <summary>
        /// Null when no explosive object is loaded, including when ExplosiveObjectId is null.
        /// </summary>
        public override string Name
            => ExplosiveObject?.DesignName;

        #endregion

        #endregion
    }
}
