/*
 * Holds the character levelup entries in one list, which the constructor creates empty.
 */
using System.Collections.Generic;

namespace Design.Model.Entity.Settings
{
    public class CharacterLevelupSettings : SettingObject
    {
        public CharacterLevelupSettings()
        {
            Levelups = new List<Levelup>();
        }

        public List<Levelup> Levelups { get; set; }
    }
}
