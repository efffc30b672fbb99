/*
 * Battle rule settings: stack limits, relevance and stealth distances, an optional default
 * backpack, two optional default weapons, and a resource reward list created empty. Each default
 * item pairs a navigation property with a nullable id, so a missing default is stored as null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Design.Model.Entity.Settings
{
    public class BattleRulesSettings : SettingObject
    {
        public BattleRulesSettings()
        {
            ResourceRewards = new List<BattleResourceReward>();
        }

        public int AccessoryStackLimit { get; set; }
        public int KitStackLimit { get; set; }
        public float UpdatePositionRelevantDistance { get; set; }
        public float WeaponShootRelevantDistance { get; set; }
        public float DefaultStealthDistance { get; set; }
        public Backpack DefaultBackpack { get; set; }
        public int? DefaultBackpackId { get; set; }
        public Weapon DefaultWeapon1 { get; set; }
        [Column("DefaultWeapon1Id")]
        public int? DefaultWeapon1Id { get; set; }
        public Weapon DefaultWeapon2 { get; set; }
        [Column("DefaultWeapon2Id")]
        public int? DefaultWeapon2Id { get; set; }

        public List<BattleResourceReward> ResourceRewards { get; set; }
    }
}
