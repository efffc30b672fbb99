/*
 * Quest target of type Damage, with an optional WeaponCategory stored under the explicit
 * WeaponCategory column name.
 */
using Design.Model.Enums;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Quest
{
    public class StandardQuestDamageTarget : StandardQuestTarget
    {
        public override StandardQuestTargetType Type => StandardQuestTargetType.Damage;

        [Column(nameof(WeaponCategory))]
        public WeaponCategory? WeaponCategory { get; set; }
    }
}
