/*
 * Kinds of character attribute, numbered explicitly from 1000 to 1017 in steps of one, apart from
 * the weapon kinds that start at 2000.
 */
namespace Design.Model.Enums
{
    public enum CharacterAttributeType
    {
        /// <summary>
        /// Each of the eighteen members is returned as the fixed Type of one CharacterAttribute
        /// subclass in this model.
        /// </summary>
        Health                          = 1000,

        HealthRegen                     = 1001,

        HealthRegenSpeed                = 1002,

        ActionSpeed                     = 1003,

        MoveSpeed                       = 1004,

        MedicalKitBonus                 = 1005,

        SteamKitBonus                   = 1006,

        RadarRange                      = 1007,

        DetectDistance                  = 1008,

        HideDistance                    = 1009,

        HideTime                          = 1010,

        RotationSmoothTime              = 1011,

        Acceleration                    = 1012,

        SoftCurrencyProgression         = 1013,

        HardCurrencyProgression         = 1014,

        RatingProgression               = 1015,

        XpProgression                   = 1016,

        /// <summary>
        /// An unnumbered member added after Armor would take 1018, one past the previous value.
        /// </summary>
        Armor                           = 1017
    }
}
