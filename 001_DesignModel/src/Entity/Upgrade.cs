/*
 * A localized upgrade with flags for manual upgrading and for UI placement and format, and a level
 * from which it opens. Its per-level entries sit in Levels, which starts as an empty list.
 */
using System.Collections.Generic;
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class Upgrade : LocalizedEntity
    {
        public Upgrade()
        {
            Levels = new List<UpgradeLevel>();
        }

        public bool ManualUpgrade { get; set; }
        public bool UiSpecialPlace { get; set; }
        public bool UiFormatRelative { get; set; }
        public int OpensFromLevel { get; set; }

        public List<UpgradeLevel> Levels { get; set; }
    }
}
