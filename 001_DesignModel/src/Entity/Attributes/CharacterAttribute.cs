/*
 * Base for character attributes, each tied through a required int foreign key to one
 * CharacterInitialSettings record.
 */
using Design.Model.Entity.Settings;
using Design.Model.Enums;
using Design.Model.Json;

namespace Design.Model.Entity.Attributes
{
    public abstract class CharacterAttribute : Attribute<CharacterAttributeType>
    {
        [ClientExclude]
        public CharacterInitialSettings CharacterInitialSettings { get; set; }

        [ClientExclude]
        public int CharacterInitialSettingsId { get; set; }
    }
}
