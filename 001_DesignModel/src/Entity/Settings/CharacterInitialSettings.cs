/*
 * Starting state for a new character: currency amounts, upgrade points, default rating, an
 * optional skin through the nullable SkinId, and attribute and material lists. The constructor
 * creates both lists empty, so neither is null on a new instance.
 */
using System.Collections.Generic;
using Design.Model.Entity.Attributes;

namespace Design.Model.Entity.Settings
{
    public class CharacterInitialSettings : SettingObject
    {
        public CharacterInitialSettings()
        {
            Attributes = new List<CharacterAttribute>();
            Materials = new List<InitialMaterial>();
        }

        public int Soft { get; set; }
        public int Hard { get; set; }
        public int Tokens { get; set; }
        public int UpgradePoints { get; set; }
        public Skin Skin { get; set; }
        public int? SkinId { get; set; }
        public int DefaultRating { get; set; }

        public List<CharacterAttribute> Attributes { get; set; }
        public List<InitialMaterial> Materials { get; set; }
    }
}
