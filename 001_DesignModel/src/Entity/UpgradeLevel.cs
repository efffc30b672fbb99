/*
 * One level of an upgrade, tied to its parent through the required UpgradeId. It holds the level
 * number, research cost, the level from which it opens, and a modifier list created empty.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Entity.Modifiers;

namespace Design.Model.Entity
{
    public class UpgradeLevel : DesignEntity
    {
        public UpgradeLevel()
        {
            Modifiers = new List<Modifier>();
        }

        public Upgrade Upgrade { get; set; }
        public int UpgradeId { get; set; }

        public int Level { get; set; }
        public int ResearchCost { get; set; }
        public int OpensFromLevel { get; set; }

        public List<Modifier> Modifiers { get; set; }
    }
}
